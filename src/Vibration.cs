using UnityEngine;

/// <summary>
/// Buzzes the device unless the player turned vibration off.
/// </summary>
public static class Vibration
{
	/// <summary>
	/// Handheld.Vibrate has one fixed short buzz, so the length asked for is not used.
	/// </summary>
	public static void Vibrate(long milliseconds)
	{
		if (GameSettings.IsVibroEnabled())
			Handheld.Vibrate();
	}

	/// <summary>
	/// Handheld has no way to stop a buzz; it is short and ends by itself, so there is nothing
	/// left to cancel.
	/// </summary>
	public static void Cancel()
	{
	}
}
