using UnityEngine;

/// <summary>
/// One language in the language list: choosing it sets the game's language. It is switched on
/// when its language becomes the current one and off when another one does.
/// </summary>
public class LangToggle : ToggleButton {

	public Languages.Language lang;

	void OnEnable()
	{
		Languages.OnLangChange += SetState;
		SetState (Languages.GetLanguage ());
	}

	void OnDisable()
	{
		Languages.OnLangChange -= SetState;
	}

	void SetState(Languages.Language current_lang)
	{
		SetToggle (current_lang == lang);
	}

	protected override void OnValueChanged(bool param)
	{
		if (param)
			Languages.SetLanguage (lang);
	}
}
