using UnityEngine;
using System;

/// <summary>
/// The game's language, kept in PlayerPrefs by name; English until another one is chosen.
/// </summary>
public static class Languages {

	public enum Language
	{
		en,
		fr,
		ge,
		pt,
		ru,
		sp
	}

	public delegate void LangChange (Language lang);

	public static event LangChange OnLangChange;

	const string LangKey = "Language";

	public static Language GetLanguage()
	{
		Language lang;

		// A missing or unknown name falls back to English.
		if (!Enum.TryParse (PlayerPrefs.GetString (LangKey, Language.en.ToString ()), out lang)
			|| !Enum.IsDefined (typeof(Language), lang))
			lang = Language.en;

		return lang;
	}

	/// <summary>
	/// Stores the language and tells the listeners; choosing the current one again does nothing.
	/// </summary>
	public static void SetLanguage(Language lang)
	{
		if (lang == GetLanguage ())
			return;

		PlayerPrefs.SetString (LangKey, lang.ToString ());
		PlayerPrefs.Save ();

		if (OnLangChange != null)
			OnLangChange (lang);
	}
}
