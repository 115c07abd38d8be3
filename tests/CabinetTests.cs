/*
 * Plays the cabinet and lift scenes and the rank window, and checks the sounds heard, the next
 * scene and the values saved. InOrder requires the given lines as a subsequence of the printed
 * Lines, so other lines may come between them, but a swap fails. Tests set PlayerPrefs and static
 * flags before Start to choose the path a scene takes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CabinetTests : GameTest
{
	/// <summary>The lines appear in this order (others may come between).</summary>
	static void InOrder(params string[] expected)
	{
		// Each expected line is searched only after the previous match. With Lines a, x, b and
		// expected a, b, a is found at 0, the rest becomes x, b, and b is then found. Expected b,
		// a fails, because a is no longer in the rest.
		var rest = Lines.ToList();
		foreach (var line in expected)
		{
			int i = rest.IndexOf(line);
			Assert.True(i >= 0, "missing or out of order: " + line);
			rest = rest.Skip(i + 1).ToList();
		}
	}

	[Fact]
	public void FirstVisitTakesTheCallAndGoesFreeToTheCorridor()
	{
		Start("Cabinet");
		Play("wait 15");
		InOrder("play GameBackground", "play hp-2", "play hp-3", "play phoneRing", "play hp-4", "play Г_Шаг1", "scene Corridor");
		Assert.Contains((string)BufferManager.GetVar(BufferManager.Vars.Animal), new[] { "Racoon", "Cat", "Pig", "Puma" });
		Assert.Equal("Start", BufferManager.GetVar(BufferManager.Vars.Cabitet));
		Assert.Equal(1, PlayerPrefs.GetInt("RateSessionCounter"));
	}

	[Fact]
	public void LaterVisitStopsTimeAtTheBuyPanelAndExitGoesToTheLift()
	{
		// With RateSessionCounter 3 saved, this visit must raise it to 4, as checked after Exit.
		PlayerPrefs.SetInt("FirstStartGame", 1);
		PlayerPrefs.SetInt("RateSessionCounter", 3);
		Start("Cabinet");
		Play("wait 15");
		Assert.Equal(0, Time.timeScale);
		Assert.True(PeppasController.Instance.stopSteps);
		Assert.Equal(0.8f, UIBuyLevel.instance.panelBuy.localScale.x, 3);
		Assert.False(Saw("scene Lift"));
		Play("click Exit\nwait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Saw("scene Lift"));
		Assert.Equal(4, PlayerPrefs.GetInt("RateSessionCounter"));
	}

	[Fact]
	public void BoughtLevelSendsBuyToTheCorridor()
	{
		PlayerPrefs.SetInt("FirstStartGame", 1);
		Start("Cabinet");
		Play("wait 15");
		// The flag is set back in finally, so it is cleared even when the click throws.
		try
		{
			LevelBuyManager.instance.buyLevel = true;
			Play("click Buy\nwait 0.1");
		}
		finally
		{
			LevelBuyManager.instance.buyLevel = false;
		}
		Assert.True(Saw("scene Corridor"));
		Assert.False(Saw("scene Lift"));
	}

	[Fact]
	public void SecondPlayRunsTheShortIntroOnce()
	{
		Cabinet.IsSecondPlay = true;
		Start("Cabinet");
		Play("wait 2");
		// The cartoon is started by hand after the scene has begun. The intro must still play hp-3
		// only once and skip hp-2.
		Object.FindObjectOfType<Cabinet>().PlayCabinetCartoon();
		Play("wait 10");
		Assert.False(Saw("play hp-2"));
		Assert.Equal(1, Count("play hp-3"));
		InOrder("play hp-3", "play phoneRing", "play hp-4", "scene Corridor");
	}

	[Fact]
	public void LiftRidesToThePatientsCabinet()
	{
		Start("Lift");
		var lift = Object.FindObjectOfType<Lift>();
		var peppa = lift.Peppa.GetComponent<SpriteRenderer>();
		Play("wait 10.5");
		Assert.True(lift.Shadow.enabled && peppa.sortingLayerName == "Line_3");
		Play("wait 4");
		Assert.Equal(4, Count("play Индикатор этажей"));
		Assert.Equal(2, Count("play Дверь закрылась"));
		InOrder("play Лифт начало нов", "play Лифт едет нов", "play Индикатор этажей", "play Zelenaya knopka",
			"stop Лифт едет нов", "play Лифт открылся2", "play Дверь закрылась", "scene DentistsCabinetPatients");
		Assert.True(lift.corridor.activeSelf && !lift.liftRoom.activeSelf);
		Assert.True(!lift.Shadow.enabled && peppa.sortingLayerName == "Line_4");
	}

	[Fact]
	public void CuredPatientRaisesTheRankInTheCabinet()
	{
		Start("Cabinet");
		new GameObject("Patient").AddComponent<Patient>().GoAway();
		Play("wait 5");
		var rang = Object.FindObjectOfType<RangChange>();
		Assert.Equal(1, rang.rangWindow.localScale.x, 3);
		// The XP is kept before the bar has filled.
		Assert.Equal(100, PlayerPrefs.GetInt("RangXP"));
		Assert.True(rang.rangBarFilling.fillAmount < 1);
		Play("wait 0.8");
		Assert.True(rang.rangBarFilling.fillAmount >= 1);
		Assert.Equal(rang.rang1, rang.rangMain.sprite);
		Play("wait 0.5");
		Assert.True(rang.rangMain.transform.localScale.x > 1);
	}

	[Fact]
	public void EachCureFillsOneStepOfTheRanksBand()
	{
		PlayerPrefs.SetInt("RangXP", 400);
		PlayerPrefs.SetFloat("Filling", 0.34f);
		// Start runs twice in one test, so the XP saved by the first cure, 500, is what the second
		// cure raises to 600. By then the bar, which began at 0.34, is full.
		foreach (int xp in new[] { 500, 600 })
		{
			Start("Cabinet");
			new GameObject("Patient").AddComponent<Patient>().GoAway();
			Play("wait 6");
			Assert.Equal(xp, PlayerPrefs.GetInt("RangXP"));
		}
		Assert.Equal(1, Object.FindObjectOfType<RangChange>().rangBarFilling.fillAmount);
	}

	[Fact]
	public void StartShowsTheRankOfTheSavedXP()
	{
		PlayerPrefs.SetInt("RangXP", 600);
		Start("Cabinet");
		var rang = Object.FindObjectOfType<RangChange>();
		Assert.Equal(rang.rang3, rang.rangMain.sprite);
	}
}
