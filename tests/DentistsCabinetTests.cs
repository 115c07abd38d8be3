/*
 * Plays the dentist cabinet level by level through the host's commands. Level saves the level
 * before Start, because the scene picks its trays and diseases when it loads. By default Level
 * then inserts the saliva tube, and the tools stay disabled until it is in. The tests use tools on
 * teeth and check SpawnManager's tally and index lists, tray positions, the values handed on
 * through BufferManager, and the log of sounds and scene loads. The last test replays whole
 * command files until the patients' scene loads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DentistsCabinetTests : GameTest
{
	const string Tube = "wait 3\ndrag Tube 4.2,-2.6 1\nwait 3";
	/// <summary>
	/// The start rinse: StartWater held at the screen centre, which level 2 needs before its tools
	/// unlock.
	/// </summary>
	const string Rinse = "down StartWater\nmove 0,0 2\nwait 3.5\nup";
	static SpawnManager Sm => SpawnManager.Instance;
	static DentistsCabinet Dc => DentistsCabinet.Instance;

	void Level(int level, string commands = Tube)
	{
		PlayerPrefs.SetInt("Level", level);
		Start("DentistsCabinet");
		Play(commands);
	}

	/// <summary>
	/// Writes the "x,y" form the host reads, with a point as the decimal mark whatever the culture;
	/// for example (1.5, -2) gives "1.5,-2".
	/// </summary>
	static string At(Vector3 p) => p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture);
	static int Layer(string name) => GameObject.Find(name).layer;

	[Fact]
	public void TheSavedLevelPicksItsTraysAndDiseases()
	{
		Level(3, "wait 3");
		Assert.Equal(new[] { Dc.Probe, Dc.SalivaI, Dc.Toothbrush, Dc.Syringe }, Dc.Napkins);
		// On the right edge: half the screen's width, less half the tray's, with the 16:9 offset.
		Assert.Equal(5 * 16 / 9f - 1 - 0.2f, Dc.Probe.position.x, 3);
		Assert.Equal(-5 * 16 / 9f + 1 + 0.2f, Dc.Syringe.position.x, 3);
		Assert.Equal(1, Sm.GetDiseaseCount(Disease.Black));
		Assert.Equal(0, Sm.GetDiseaseCount(Disease.Caries));
		Assert.Equal(Sm.YellowIndexes.Count, Sm.GetDiseaseCount(Disease.Yellow));
		// The tally is handed on through BufferManager unchanged.
		Assert.Equal(Sm.SpawnedDesease, (Dictionary<Disease, int>)BufferManager.GetVar(BufferManager.Vars.Deseases));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(9)]
	public void LevelsOutOfRangePlayLevelTwoOrAnotherOfThreeToSeven(int level)
	{
		Level(level, "wait 1");
		// Level 0 gets level two's tray list; level 9 gets some other list.
		Assert.Equal(level < 1, Dc.Napkins.SequenceEqual(new[] { Dc.SalivaI, Dc.Dandruff, Dc.WaterStart }));
	}

	[Fact]
	public void TheTubeInTheSalivaLetsTheToolsWork()
	{
		// The probe used without the tube plays hp-11, leaves every tool disabled and shows a
		// hint.
		Level(3, "wait 3\ndrag Probe 0,0 1\nwait 2");
		Assert.True(Saw("play hp-11"));
		Assert.All(Dc.Instruments, s => Assert.Equal(InstrumentsStates.Disabled, s.State));
		Assert.NotNull(GameObject.Find("Hint"));
		// With the tube in, hp-12 plays and the tools reach AtStart, but the rinse cue does not
		// play at level 3. The saliva tray moves to x 11, off the right edge.
		Play("drag Tube 4.2,-2.6 1\nwait 3");
		Assert.True(Saw("play hp-12"));
		Assert.False(Saw("play hp-41"));
		Assert.All(Dc.Instruments, s => Assert.Equal(InstrumentsStates.AtStart, s.State));
		Assert.Equal(11, Dc.SalivaI.position.x, 3);
		Play("wait 3");
		// Three seconds later the saliva is gone and the nippers take the probe's x in the tray
		// row.
		Assert.False(Dc.Saliva[0].gameObject.activeSelf);
		Assert.Contains(Dc.Nippers, Dc.Napkins);
		Assert.Equal(Dc.Probe.position.x, Dc.Nippers.position.x, 3);
		// The next surgery starts without the tube in again.
		int hints = Count("play hp-11");
		// A restart needs the tube again, so the hint plays once more.
		Play("click Restart\nwait 3\ndrag Probe 0,0 1\nwait 2");
		Assert.Equal(hints + 1, Count("play hp-11"));
	}

	[Fact]
	public void TheStartRinseUnlocksTheTools()
	{
		Level(2);
		// Only StartWater is on layer 10 until the rinse; after it the magnifier and the tools
		// take their working layers.
		Assert.True(Saw("play hp-41"));
		Assert.Equal(0, Layer("Magnifier"));
		Assert.Equal(10, Layer("StartWater"));
		Play(Rinse);
		Assert.Equal(21, Layer("Magnifier"));
		Assert.Equal(10, Layer("Probe"));
		Assert.Equal(10, Layer("SprayButton"));
		Assert.Equal(10, Layer("Nippers"));
		Assert.Equal(0, Layer("Syringe"));
		Assert.Equal(0, Layer("StartWater"));
	}

	[Fact]
	public void TheProbeScrapesGarbageAndFadesTartar()
	{
		Level(3);
		// Each tooth's garbage and tartar sit under its first child's first child.
		var debris = Dc.Tooths.Select(t => t.transform.GetChild(0).GetChild(0)).ToList();
		// Finds the first tooth, in list order, whose debris of that kind is still shown.
		Transform First(string kind) => debris.Select(d => d.Find(kind)).First(g => g.gameObject.activeSelf);
		var garbage = First("Garbage");
		var tartar = First("Tartar");
		// The probe is dragged across the garbage, 0.35 above to 0.35 below, then held 1.2 s on
		// the tartar.
		Play($"down Probe\nmove {At(garbage.position + Vector3.up * 0.35f)} 2\nmove {At(garbage.position + Vector3.down * 0.35f)} 1\n"
			+ $"move {At(tartar.position)} 1\nwait 1.2\nup");
		Assert.False(garbage.gameObject.activeSelf);
		Assert.False(tartar.gameObject.activeSelf);
		// Each tally equals the debris still shown.
		foreach (var (kind, type) in new[] { ("Garbage", Disease.Garbage), ("Tartar", Disease.Tartar) })
			Assert.Equal(debris.Count(d => d.Find(kind).gameObject.activeSelf), Sm.GetDiseaseCount(type));
		Assert.DoesNotContain(Dc.Tooths.IndexOf(garbage.GetComponentInParent<Tooth>()), Sm.GarbageIndexes);
		Assert.DoesNotContain(Dc.Tooths.IndexOf(tartar.GetComponentInParent<Tooth>()), Sm.GarbageIndexes);
	}

	/// <summary>Level 2 from the start: tube, rinse, the magnifier and every bacterium tapped.</summary>
	void Bacteria()
	{
		// The waits let the rinse finish and the magnifier open before the taps.
		Level(2, Tube + "\n" + Rinse + "\nwait 2\ntap Magnifier\nwait 1");
		for (int i = 1; i <= 8; i++)
			Play("tap Bacterium" + i);
	}

	[Fact]
	public void TheMagnifierShowsTheBacteriaToKill()
	{
		Level(2, Tube + "\n" + Rinse + "\nwait 2\ntap Magnifier\nwait 1");
		Assert.True(Saw("play hp-24"));
		Assert.Equal(InstrumentsStates.Disabled, Dc.Instruments[1].State);
		// Every one of the eight bacteria is animated.
		var wandered = Sm.Bacteriums.Count(b => b.GetComponent<Animator>().enabled);
		Assert.Equal(8, wandered);
		for (int i = 1; i <= 8; i++)
			Play("tap Bacterium" + i);
		Assert.Equal(8, Count("play BacteryKill"));
		// Each kill logs a sound and a lightning line.
		Assert.Equal(8, Lines.Count(l => l.StartsWith("lightning")));
		Assert.Equal(0, Sm.GetDiseaseCount(Disease.Bacteries));
		Play("wait 1.6");
		// Once the last kill is 1.6 s old, the magnifier is back at AtStart with x scale 0.2929.
		Assert.Equal(InstrumentsStates.AtStart, Dc.Instruments[1].State);
		Assert.Equal(0.2929164f, GameObject.Find("Magnifier").transform.localScale.x, 3);
	}

	[Fact]
	public void TheBrushWhitensYellowTeeth()
	{
		Level(3);
		var yellow = Dc.Tooths.First(t => t.IsYellow);
		Play($"down Brush\nmove {At(yellow.transform.position)} 2\nwait 1\nup\nwait 1");
		Assert.False(yellow.IsYellow);
		Assert.True(Saw("play toothbrush"));
		// The tally follows the yellow teeth left.
		Assert.Equal(Dc.Tooths.Count(t => t.IsYellow), Sm.GetDiseaseCount(Disease.Yellow));
		// SetWhite is repeated until the tooth stops being yellow, in case it takes more than one
		// call.
		foreach (var t in Dc.Tooths)
			while (t.IsYellow)
				t.SetWhite();
		// With no yellow tooth left, the brush plays hp-39.
		Play("drag Brush 0,0 1");
		Assert.True(Saw("play hp-39"));
	}

	[Fact]
	public void TheSprayClearsTheSmells()
	{
		// At level 4 the spray button brings a second can for the second smell.
		Level(4, Tube + "\ntap SprayButton\nwait 1.5");
		Assert.NotNull(GameObject.Find("Spray2"));
		Assert.Equal(2, Sm.GetDiseaseCount(Disease.Smell));
		// Each can is held 3.5 s on its cloud.
		Play("down Spray\nmove Cloud1 2\nwait 3.5\nup\nwait 1.5\ndown Spray2\nmove Cloud2 2\nwait 3.5\nup\nwait 2");
		Assert.Equal(0, Sm.GetDiseaseCount(Disease.Smell));
		Assert.Null(GameObject.Find("Spray2"));
		Assert.False(SprayEnabler.Instance.Spray1.enabled);
	}

	[Fact]
	public void TheEndOfTheTreatmentBringsTheBraces()
	{
		Bacteria();
		Play("wait 8");
		// With the treatment over, every tray but the saliva tray is back home; the saliva tray
		// sits at its aligned position.
		Assert.All(Dc.Napkins.Where(n => n != Dc.SalivaI), n => Assert.Equal(n.GetComponent<GR_Alignment>().StartPosition, n.position));
		Assert.Equal(Dc.SalivaI.GetComponent<GR_Alignment>().GetAlignedPosition(), Dc.SalivaI.position);
		Assert.True(SalivaTube.Instance.IndicatorPart1.enabled);
		Play("drag Tube 6,-1 1\nwait 6");
		Assert.True(Saw("play hp-42"));
		// Placing the tube plays hp-42 and brings the brace tray to y -4.3, 0.7 above the bottom
		// edge of the size-5 view.
		Assert.Equal(-5 + 0.7f, Sm.BracketsNapkins[0].position.y, 3);
	}

	[Fact]
	public void BracesFitAndTheCountdownEndsTheVisit()
	{
		Level(2);
		// Called directly to skip the treatment.
		Sm.ShowBrackets();
		Play("wait 3\ndrag Brace2 0,-0.5 1\nwait 2\ndrag Brace1 0,-0.5 1\nclick BracesButton\nwait 1");
		var zone = UnityEngine.Object.FindObjectOfType<BracketsZone>();
		// Only the first brace type shows, and T1 is handed on.
		Assert.Equal(new[] { true, false, false, false, false, false }, zone.Types.Select(t => t.activeSelf));
		Assert.Equal(BracketsType.T1, BufferManager.GetVar(BufferManager.Vars.BracketsType));
		Assert.Equal(2, Count("play Брекеты 2"));
		// The finish button rises to y 0.5 and Brace6 becomes draggable.
		Assert.Equal(0.5f, FinishButton.Instance.transform.position.y, 3);
		Assert.True(GameObject.Find("Brace6").GetComponent<BoxCollider2D>().enabled);
		// hp-26 has not played by 3.5 s after the button but has by 7.5 s; "Final" is handed on
		// and the patients' scene loads 2 s later.
		Play("wait 3.5");
		Assert.True(Sm.BracketsNapkins[0].GetChild(1).gameObject.activeSelf);
		Assert.False(Saw("play hp-26"));
		Play("wait 4");
		Assert.True(Saw("play hp-26"));
		Assert.Equal("Final", BufferManager.GetVar(BufferManager.Vars.Cabitet));
		Play("wait 2");
		Assert.True(Saw("scene DentistsCabinetPatients"));
	}

	[Fact]
	public void ABracePieceLetGoOffTheTeethFliesBackOnce()
	{
		Level(2);
		Sm.ShowBrackets();
		Play("wait 3");
		var piece = GameObject.Find("Brace1").GetComponent<Brackets>();
		int order = piece.Drawers[0].sortingOrder;
		var home = piece.transform.position;
		// Grabbed again on its way back, it is not raised twice.
		Play("drag Brace1 -6,2 0.5\nwait 0.3\ndrag Brace1 -6,3 0.3\nwait 2");
		Assert.Equal(order, piece.Drawers[0].sortingOrder);
		Assert.Equal(home, piece.transform.position);
	}

	[Fact]
	public void RestartLoadsTheSceneAfresh()
	{
		// The scene load is logged twice, and the eight bacteria are counted afresh.
		Level(2, "wait 1\nclick Restart\nwait 3");
		Assert.Equal(2, Count("scene DentistsCabinet"));
		Assert.Equal(8, Sm.GetDiseaseCount(Disease.Bacteries));
	}

	[Theory]
	[InlineData(1920, 1200, Aspects.t1610, -0.3f, 1)]
	[InlineData(1024, 768, Aspects.iPad, -0.4f, 0.9f)]
	[InlineData(2560, 1080, Aspects.other, 0, 1)]
	public void TraysTakeTheScreenShapesOffsets(int w, int h, Aspects aspect, float offset, float scale)
	{
		PlayerPrefs.SetInt("Level", 3);
		Host.Start("DentistsCabinet", w, h);
		Play("wait 3\ndown Tube\nmove 4,0 1");
		Assert.Equal(aspect, CameraAspectBehaviour.Aspect);
		Assert.Equal(scale, Dc.Probe.localScale.x, 3);
		Assert.Equal(scale, SalivaTube.Instance.transform.localScale.x, 3);
		// Worked for 1920×1200: 5 × 1.6 = 8, less 1 and 0.3, gives 6.7.
		Assert.Equal(5f * w / h - scale + offset, Dc.Probe.position.x, 3);
		var bars = GameObject.Find("Background Camera").GetComponent<Camera>().rect;
		// For 1920×1200, 16/9 × 1200/1920 = 1.11 caps the width at 1, and 9/16 × 1920/1200 = 0.9
		// gives the bars' height.
		Assert.Equal(Math.Min(1, 16f / 9 * h / w), bars.width, 3);
		Assert.Equal(Math.Min(1, 9f / 16 * w / h), bars.height, 3);
	}

	[Theory]
	[InlineData("level1.txt", 1)]
	[InlineData("level2.txt", 2)]
	[InlineData("level3.txt", 3)]
	[InlineData("level4.txt", 4)]
	public void TheCommandFilesPlayToTheBill(string file, int level)
	{
		// The runs folder is four levels above the test binaries, under example.
		Level(level, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../example/runs", file)));
		// No log line may start with exception, error or "no ".
		Assert.DoesNotContain(Lines, l => l.StartsWith("exception") || l.StartsWith("error") || l.StartsWith("no "));
		// Every disease count ends at zero.
		Assert.All(Sm.SpawnedDesease.Values, n => Assert.Equal(0, n));
		Assert.True(Saw("play hp-42"));
		Assert.True(Saw("scene DentistsCabinetPatients"));
		// The bill begins: the patient's joy.
		Assert.True(Saw("play Сияние зубов"));
	}
}
