// Through the engine stand-in's own frame loop: level progress, the ads hub, delayed calls, a message
// on screen and particle effects that end; and an animator's bool set on enable (AnimatorStart, in no scene).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests : GameTest
{
	[Fact]
	public void LevelProgressStartsAtOneCountsUpAndSurvivesARestart()
	{
		// Each test has its own fresh prefs file, so the level starts at 1. NextLevel then makes 2
		// and SetLevel makes 3.
		Assert.Equal(1, ProgressManager.GetLevel());
		ProgressManager.NextLevel();
		ProgressManager.SetLevel(ProgressManager.GetLevel() + 1);
		// Setting the same path reads the file back, as a restart would.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Assert.Equal(3, ProgressManager.GetLevel());
	}

	[Fact]
	public void AdsHubRaisesEachEventToItsHandlersOnly()
	{
		// Called before any handler is attached: nothing is recorded.
		AdsInteropWP.ShowInterstitialAd();
		var raised = new List<string>();
		AdsInteropWP.ShowInterstitialEvent += (s, e) => raised.Add("show");
		AdsInteropWP.AdControlHide += (s, e) => raised.Add("hide");
		AdsInteropWP.RepositionAd += p => raised.Add(p.ToString());
		AdsInteropWP.ShowInterstitialAd();
		AdsInteropWP.HideAdControl();
		AdsInteropWP.RepositionAdControl(AdsInteropWP.AdPosition.Bottom_Left);
		// No handler listens for InitialiseAds, so it adds nothing to the list.
		AdsInteropWP.InitialiseAds();
		Assert.Equal(new[] { "show", "hide", "Bottom_Left" }, raised);
	}

	[Fact]
	public void DelayedCallsRunOnceAfterTheirDelayInGameTime()
	{
		var runner = new GameObject("runner").AddComponent<MessageManager>();
		var calls = new List<string>();
		runner.StartCoroutine(FunctionLibrary.CallWithDelay(() => calls.Add("plain@" + Time.time.ToString("0.0")), 1f));
		runner.StartCoroutine(FunctionLibrary.CallWithDelay(n => calls.Add(n + "@" + Time.time.ToString("0.0")), 4, 0.5f));
		// Set after the coroutines have started, it still governs their waits.
		Time.timeScale = 0.5f;
		Engine.Run(3);
		Assert.Equal(new[] { "4@0.5", "plain@1.0" }, calls);
	}

	[Fact]
	public void MessageShowsAtOnceAndHidesAfterItsTime()
	{
		var manager = new GameObject("messages").AddComponent<MessageManager>();
		manager.MessageText = new GameObject("text").AddComponent<Text>();
		// One frame runs before MessageManager.Instance is used.
		Engine.Frame();
		MessageManager.Instance.ShowMessage("hello", 1f);
		Assert.True(manager.MessageText.enabled);
		Assert.Equal("hello", manager.MessageText.text);
		// At 0.9 s the one-second message still shows; 0.2 s more passes its time.
		Engine.Run(0.9f);
		Assert.True(manager.MessageText.enabled);
		Engine.Run(0.2f);
		Assert.False(manager.MessageText.enabled);
	}

	[Fact]
	public void EndedParticleEffectIsDeactivatedOrDestroyed()
	{
		// Builds a non-looping one-second effect whose auto-destruct is told to deactivate it or
		// to destroy it.
		GameObject Effect(bool onlyDeactivate)
		{
			var go = new GameObject("effect");
			var main = go.AddComponent<ParticleSystem>().main;
			main.loop = false;
			main.duration = 1f;
			go.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
			return go;
		}
		var kept = Effect(true);
		var gone = Effect(false);
		Engine.Run(1.5f);
		Assert.True(kept.activeSelf);
		Engine.Run(1.5f);
		Assert.False(kept.activeSelf);
		// Unity's == null is true for a destroyed object: kept survives inactive and gone is
		// destroyed.
		Assert.False(kept == null);
		Assert.True(gone == null);
	}

	[Fact]
	public void AnimatorStartSetsItsBoolOnEveryEnable()
	{
		var go = new GameObject("animated");
		// The object is inactive while the component is added, so no enable comes before AnimName
		// is set.
		go.SetActive(false);
		var animator = go.AddComponent<Animator>();
		go.AddComponent<AnimatorStart>().AnimName = "IsOpened";
		Assert.False(animator.GetBool("IsOpened"));
		go.SetActive(true);
		Assert.True(animator.GetBool("IsOpened"));
		// Cleared by hand; the next enable sets the bool again.
		animator.SetBool("IsOpened", false);
		go.SetActive(false);
		go.SetActive(true);
		Assert.True(animator.GetBool("IsOpened"));
	}
}
