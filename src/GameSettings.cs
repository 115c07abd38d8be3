using UnityEngine;

/// <summary>
/// The music, sounds and vibration switches, kept in PlayerPrefs as 1 (on) or 0 (off); each is
/// on until the player turns it off.
/// </summary>
public static class GameSettings
{
	const string MusicKey = "Music";
	const string SoundsKey = "Sounds";
	const string VibroKey = "Vibro";

	public static bool IsMusicEnabled()
	{
		return PlayerPrefs.GetInt(MusicKey, 1) == 1;
	}

	public static bool IsSoundsEnabled()
	{
		return PlayerPrefs.GetInt(SoundsKey, 1) == 1;
	}

	public static bool IsVibroEnabled()
	{
		return PlayerPrefs.GetInt(VibroKey, 1) == 1;
	}

	public static void EnableMusic(bool param)
	{
		Save(MusicKey, param);
	}

	public static void EnableSounds(bool param)
	{
		Save(SoundsKey, param);
	}

	public static void EnableVibro(bool param)
	{
		Save(VibroKey, param);
	}

	static void Save(string key, bool param)
	{
		PlayerPrefs.SetInt(key, param ? 1 : 0);
		PlayerPrefs.Save();

		// The music and sounds that are playing follow the switch at once.
		AudioController.ApplySettings();
	}
}
