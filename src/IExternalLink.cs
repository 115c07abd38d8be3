/// <summary>
/// Something on screen that leads out of the game (a store, a web page) and that the external
/// links manager may close.
/// </summary>
public interface IExternalLink {

	/// <summary>
	/// A static link is part of the screen and is never closed by the manager.
	/// </summary>
	bool IsStatic { get; }

	/// <summary>
	/// The manager calls it with false to close the link.
	/// </summary>
	void Show (bool param);
}
