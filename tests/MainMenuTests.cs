/*
 * Drives the main menu by clicking named objects and checks scene loads, saved settings and the
 * panels' slides. Restart reads PlayerPrefs back from their file and loads the menu again, so a
 * test can check what is kept across runs.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// Finds the object by name; a missing name throws, because GameObject.Find returns null.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	// The program starts again: PlayerPrefs are read back from their file and the menu is built anew.
	void Restart()
	{
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		SceneManager.LoadScene("MainMenu");
		Play("wait 0.1");
	}

	[Fact]
	public void PlayLoadsCabinet()
	{
		Start("MainMenu");
		Play("click Play\nwait 0.1");
		Assert.True(Saw("scene Cabinet"));
	}

	[Fact]
	public void ResetProgressSetsLevelOne()
	{
		// Saved before the menu loads; Reset brings it back to 1.
		PlayerPrefs.SetInt("Level", 4);
		Start("MainMenu");
		Play("click Reset");
		Assert.Equal(1, ProgressManager.GetLevel());
	}

	[Fact]
	public void SettingsSlideInAndOut()
	{
		var shown = new List<bool>();
		// Subscribed before Start, so the first showing is recorded.
		SettingsPanel.OnSettingsShown += s => shown.Add(s);
		// The private links list is read to see the open panel registered there.
		var links = (List<IExternalLink>)typeof(ExternalLinksManager).GetField("links", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(ExternalLinksManager.Instance);
		Start("MainMenu");
		var panel = Get<SettingsPanel>("SettingsPanel");
		// The panel is closed once through the blocker and once through the Settings button; each
		// round records true then false.
		foreach (var close in new[] { "Blocker", "Settings" })
		{
			Play("click Settings\nwait 1");
			Assert.True(panel.pannel.gameObject.activeSelf && panel.blocker.activeSelf);
			// Slid in, the panel rests at y 266.
			Assert.Equal(266, panel.pannel.anchoredPosition.y, 1);
			Assert.Contains(panel, links);
			Play("click " + close + "\nwait 1");
			Assert.False(panel.pannel.gameObject.activeSelf || panel.blocker.activeSelf);
			Assert.Empty(links);
		}
		Assert.Equal(new[] { true, false, true, false }, shown);
	}

	[Fact]
	public void SoundSwitchesSilenceAndAreKept()
	{
		Start("MainMenu");
		AudioController.PlayMusic("Menu");
		// Switching Music stops the menu music.
		Play("click Settings\nwait 1\nclick Music");
		Assert.True(Saw("stop Menu"));
		Play("click Sounds\nclick Like");
		// After Sounds is switched, the log holds a single click sound.
		Assert.Equal(1, Count("play Button - Click"));
		Play("click Vibro\nclick Like");
		// After Vibro is switched, the log holds two vibrations.
		Assert.Equal(2, Count("vibrate"));
		Restart();
		Play("click Settings\nwait 1");
		foreach (var name in new[] { "Music", "Sounds", "Vibro" })
			Assert.True(Get<Toggle>(name).isOn);
		AudioController.PlayMusic("Menu");
		// The second PlayMusic adds no play line, so the music setting was kept.
		Assert.Equal(1, Count("play Menu"));
	}

	[Fact]
	public void LanguageIsChosenShownAndKept()
	{
		var changed = new List<Languages.Language>();
		Languages.OnLangChange += l => changed.Add(l);
		Start("MainMenu");
		// Choosing pt raises the change once and shows its flag. Opening the list sets the scroll
		// to 0.5, lowers the list to y -600 and turns the arrow 180°.
		Play("click pt\nclick Lang\nwait 1");
		Assert.Equal(new[] { Languages.Language.pt }, changed);
		Assert.Equal("pt", Get<Image>("Lang").sprite.name);
		Assert.Equal(0.5f, Get<ScrollRect>("Scroll").verticalNormalizedPosition);
		Assert.Equal(-600, GameObject.Find("LangList").transform.localPosition.y, 1);
		Assert.Equal(180, GameObject.Find("Arrow").transform.localEulerAngles.z, 1);
		Play("click Lang\nwait 1");
		Assert.Equal(0, GameObject.Find("LangList").transform.localPosition.y, 1);
		Restart();
		// The language survives the restart.
		Assert.Equal(Languages.Language.pt, Languages.GetLanguage());
		Assert.Equal("pt", Get<Image>("Lang").sprite.name);
	}

	[Fact]
	public void LikeClicksVibratesAndOpensStore()
	{
		Start("MainMenu");
		Play("click Like");
		Assert.True(Saw("play Button - Click") && Saw("vibrate"));
		// The store link is built from the bundle identifier.
		Assert.True(Saw("open market://details?id=" + Application.bundleIdentifier));
	}

	[Fact]
	public void AgeSetsDifficulty()
	{
		Start("MainMenu");
		Play("click Age5");
		// A direct call with 3 after the Age5 click leaves the state at five.
		Get<SetLevelDifficult>("SetLevelDifficult").SetLevelDifficultClick(3);
		Assert.Equal(DifficultStates.five, LevelDifficultStateManager.DifficultState);
		Play("click Age2");
		Assert.Equal(DifficultStates.two, LevelDifficultStateManager.DifficultState);
	}

	[Fact]
	public void CheatLoadsLift()
	{
		Start("MainMenu");
		// Up, up, down, up, down alone do not load Lift; up and down added after them do.
		Play("click Up\nclick Up\nclick Down\nclick Up\nclick Down\nwait 0.1");
		Assert.False(Saw("scene Lift"));
		Play("click Up\nclick Down\nwait 0.1");
		Assert.True(Saw("scene Lift"));
	}

	[Fact]
	public void QuitMenuSlidesAndQuits()
	{
		Start("MainMenu");
		var quit = Get<QuitMenu>("QuitMenu");
		foreach (var close in new[] { "key Escape", "click Cancel" })
		{
			// OK clicked while the menu is closed does not quit. Escape slides the panel to zero
			// with the back panel at alpha 0.8.
			Play("click OK\nkey Escape\nwait 1");
			Assert.True(quit.BackObject.activeSelf && quit.QuitMenuPanel.localPosition == Vector3.zero);
			Assert.Equal(0.8f, quit.BackPanel.color.a, 2);
			Play(close + "\nwait 1");
			Assert.False(quit.BackObject.activeSelf || Saw("quit"));
			// Closed by Escape or Cancel, the panel goes back up to y 1000.
			Assert.Equal(1000, quit.QuitMenuPanel.localPosition.y, 1);
		}
		// OK on the open menu quits.
		Play("key Escape\nwait 1\nclick OK");
		Assert.True(Saw("quit"));
	}

	[Fact]
	public void RateOpensDialog()
	{
		Start("Rate");
		Play("wait 0.1");
		// The Rate scene opens the rating dialog by itself.
		Assert.True(Saw("rate dialog"));
	}
}
