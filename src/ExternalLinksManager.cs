using System.Collections.Generic;

/// <summary>
/// Keeps the external links that are open. Only one link that is not static stays open: opening
/// one closes the others.
/// </summary>
public class ExternalLinksManager {

	private static ExternalLinksManager instance;

	public static ExternalLinksManager Instance
	{
		get {
			if (instance == null)
				instance = new ExternalLinksManager ();
			return instance;
		}
	}

	private List<IExternalLink> links = new List<IExternalLink> ();

	public void AddLink(IExternalLink link)
	{
		if (links.Contains (link))
			return;

		if (!link.IsStatic) {

			// A closed link may delete itself from the list, so the loop runs over a copy.
			foreach (IExternalLink other in links.ToArray ()) {

				if (!other.IsStatic) {
					other.Show (false);
					links.Remove (other);
				}

			}

		}

		links.Add (link);
	}

	public void DeleteLink(IExternalLink link)
	{
		links.Remove (link);
	}
}
