using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/*
 * Basically sets proper button icon depending
 * of current game language
 * */
[RequireComponent(typeof(Image))]
public class LangButton : MonoBehaviour {
	
	/// <summary>
	/// Sprite names must match Languages.Language enum names exactly; Enum.Parse throws on any
	/// other name.
	/// </summary>
	[Header("en fr ge pt ru sp")]
	public Sprite[] lang_array;
	
	private Dictionary<Languages.Language, int> lang_icons;
	
	private Image img;
	
	void Awake()
	{
		img = GetComponent<Image> ();
		
		ParseIcons ();
		
	}
		
	void ParseIcons()
	{
		lang_icons = new Dictionary<Languages.Language, int> ();
		
		for(int i = 0; i < lang_array.Length; ++i)
		{
			
			if (lang_array [i] != null) {
				
				Languages.Language lang = (Languages.Language)Enum.Parse (
					                          typeof(Languages.Language),
					                          lang_array [i].name
				                          );
				
				// For duplicate languages the first sprite in the array wins.
				if (!lang_icons.ContainsKey (lang))
					lang_icons.Add (lang, i);
				else
					Debug.Log ("Key duplicate " + lang.ToString () + " icon name : " + lang_array [i].name);
				
			}
			
		}
	}
	
	void OnEnable()
	{
		// Changes while enabled are tracked, and each enable, the first included, sets the icon of
		// the current language.
		Languages.OnLangChange += SetSprite;
		SetSprite (Languages.GetLanguage ());
	}
	
	void OnDisable()
	{
		
		Languages.OnLangChange -= SetSprite;
		
	}
	
	void SetSprite(Languages.Language current_lang)
	{
		
		// Languages without a sprite leave the current icon unchanged.
		if (lang_icons.ContainsKey (current_lang))
			img.sprite = lang_array [lang_icons [current_lang]];
		else
			Debug.Log ("No lang icon");
			
	}
}
