/// <summary>
/// Marks the object that shows an external link on screen; its showing is IExternalLink.Show.
/// </summary>
public interface IExternalLinkView {
}
