/// <summary>
/// Registers its link with the external links manager while the link is open.
/// </summary>
public interface IExternalLinkBuilder {

	void CreateLink ();

	void DestroyLink ();
}
