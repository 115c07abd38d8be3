// The scene setup: the objects, components and fields that the scene's scripts look up.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

public static class MainMenuScene
{
	public static void Build()
	{
		// Before QuitMenu, so that its OnEnable finds this listener and makes no other.
		Add<KeyListener>(Obj("KeyListener"));
		var canvas = UI("Canvas").transform;

		// A button with the click sound, calling the script's method as the scene's persistent listener does.
		Button Btn(string name, Transform parent, UnityAction onClick, bool sound = true)
		{
			var b = Button(name, parent, onClick);
			if (sound)
				b.gameObject.AddComponent<ButtonClickSound>();
			return b;
		}

		var settings = Add<SettingsPanel>(UI("SettingsPanel", canvas));
		settings.blocker = UI("Blocker", canvas);
		Add<Image>(settings.blocker);
		Add<CanvasBlocker>(settings.blocker);
		settings.blocker.SetActive(false);
		settings.pannel = (RectTransform)UI("Panel", canvas, 0, 500).transform;
		foreach (AudioToggle.Toggles t in Enum.GetValues(typeof(AudioToggle.Toggles)))
			Add<AudioToggle>(UI(t.ToString(), settings.pannel), a => a.ToggleType = t);
		settings.pannel.gameObject.SetActive(false);
		Btn("Settings", canvas, settings.OpenSettingsPannel);

		var list = Add<SlidingPanel>(UI("LangList", canvas), s => s.slide_direction = new Vector2(0, -1));
		((RectTransform)list.transform).sizeDelta = new Vector2(150, 600);
		var scroll = Add<ScrollRect>(UI("Scroll", list.transform));
		scroll.content = (RectTransform)UI("Content", scroll.transform).transform;
		var langs = (Languages.Language[])Enum.GetValues(typeof(Languages.Language));
		foreach (var l in langs)
			Add<LangToggle>(UI(l.ToString(), scroll.content), t => t.lang = l);
		var lang = Btn("Lang", canvas, list.ShowMenu).gameObject;
		list.Rotator = (RectTransform)UI("Arrow", lang.transform).transform;
		Add<LangButton>(lang, b => b.lang_array = Array.ConvertAll(langs, l => UnityEngine.Sprite.Blank(l.ToString())));

		Btn("Like", canvas, Add<LikeButton>(Obj("LikeButton")).Action);
		Btn("Play", canvas, Add<SceneSkipManager>(Obj("PlaySkip"), s => s.SceneName = "Cabinet").SwitchToScene);
		Btn("Reset", canvas, Add<SceneSkipManager>(Obj("ResetSkip")).ResetProgress);

		var age = Add<SetLevelDifficult>(Obj("SetLevelDifficult"));
		foreach (int a in new[] { 2, 5 })
			Btn("Age" + a, canvas, () => age.SetLevelDifficultClick(a));

		var cheat = Add<Cheat>(Obj("Cheat"));
		Btn("Up", canvas, cheat.BtnUp);
		Btn("Down", canvas, cheat.BtnDown);

		var quitGo = UI("QuitMenu", canvas);
		var quit = Add<QuitMenu>(quitGo, q => q.PanelRaycaster = Add<GraphicRaycaster>(quitGo));
		quit.BackObject = UI("Back", quitGo.transform);
		quit.BackPanel = Add<Image>(quit.BackObject);
		quit.QuitMenuPanel = (RectTransform)UI("QuitPanel", quitGo.transform).transform;
		// The app closes on OK: its click sound would not be heard.
		Btn("OK", quit.QuitMenuPanel, quit.OkPressed, false);
		Btn("Cancel", quit.QuitMenuPanel, quit.CancelPressed);
	}
}
