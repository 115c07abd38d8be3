/*
 * Plays the dentist scene's caries minigame through the host's commands and reads the results from
 * SpawnManager, the cabinet's objects, the camera and the log of sounds and vibrations.
 * OnlyCariesLeft saves a level, starts the scene, inserts the saliva tube and cuts the disease
 * tally down to caries and broken teeth. Minigame adds the injections. The injections zoom the
 * camera onto the first tooth in ToothsToZoom. Drill, seal probe and light then move a tooth's
 * index from CariesIndexes to SealIndexes to LightIndexes, and the camera steps on through the
 * zoom list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CariesTests : GameTest
{
	static SpawnManager Sm => SpawnManager.Instance;
	static DentistsCabinet Dc => DentistsCabinet.Instance;
	/// <summary>
	/// One injection: the syringe is dragged onto the numbered anaesthesia point over a second,
	/// then tapped. The waits let the point vanish and SyringePoints rise; for example, Inject(2)
	/// aims at Anaesthesia2.
	/// </summary>
	static string Inject(int point) => $"drag Syringe Anaesthesia{point} 1\nwait 0.5\ntap Syringe\nwait 3.5\n";
	/// <summary>
	/// Held on the caries long enough to drill it away in one go, which the seal and light tests
	/// rely on.
	/// </summary>
	const string Drill = "down Drill\nmove Caries 1\nwait 1.5\nup\n";
	/// <summary>
	/// Takes the same tooth indexes that SpawnManager keeps in ToothsToZoom, CariesIndexes and
	/// SealIndexes.
	/// </summary>
	static Tooth Tooth(int i) => Dc.Tooths[i];

	/// <summary>The saved level from the start, the tube in, and the tally cleared of all but caries and broken teeth.</summary>
	void OnlyCariesLeft(int level)
	{
		// Saved before Start, because the scene reads the level when it loads.
		PlayerPrefs.SetInt("Level", level);
		Start("DentistsCabinet");
		Play("wait 3\ndrag Tube 4.2,-2.6 1\nwait 3");
		// The pairs are copied with ToList first, so the loop is not enumerating the dictionary
		// while the removals change it. Each kind is removed once per count; a count of 3 gives
		// three calls.
		foreach (var p in Sm.SpawnedDesease.Where(p => p.Key != Disease.Caries && p.Key != Disease.Partless).ToList())
			for (int i = 0; i < p.Value; i++)
				Sm.RemoveDeseaseInList(p.Key);
		Play("wait 3");
	}

	/// <summary>Then the injections: the camera closes in and the minigame's tools come in.</summary>
	void Minigame(int level)
	{
		OnlyCariesLeft(level);
		// Level 1 takes one injection and the other levels take two. The trailing wait lets the
		// zoom and the tools arrive.
		Play(Inject(1) + (level == 1 ? "" : Inject(2)) + "wait 3");
	}

	[Fact]
	public void TheAnaesthesiaStartsTheCariesWork()
	{
		OnlyCariesLeft(4);
		// Before any injection the hint has played and the probe's tray still sits at its start
		// position.
		Assert.True(Saw("play hp-33"));
		Assert.Equal(Dc.Probe.GetComponent<GR_Alignment>().StartPosition, Dc.Probe.position);
		Play(Inject(1));
		// At level 4 one injection only counts a point and removes its marker; hp-34 waits for the
		// second one.
		Assert.Equal(1, Sm.SyringePoints);
		Assert.Null(GameObject.Find("Anaesthesia1"));
		Assert.False(Saw("play hp-34"));
		Play(Inject(2) + "wait 3");
		Assert.True(Saw("play hp-34"));
		Assert.Equal(Dc.Syringe.GetComponent<GR_Alignment>().StartPosition, Dc.Syringe.position);
		// Size 2 is the close-up, against 5 in the full view. Positions are compared as Vector2
		// because the camera sits at a different depth.
		Assert.Equal(2, Camera.main.orthographicSize);
		Assert.Equal((Vector2)Tooth(Sm.ToothsToZoom[0]).transform.position, (Vector2)Camera.main.transform.position);
		Assert.All(new[] { Dc.Drill, Dc.Glass, Dc.Sailprobe, Dc.Lighter, Dc.Toothparts }, t => Assert.True(t.gameObject.activeSelf));
		// Two broken teeth and three caries: not more than five, so no water.
		Assert.Equal(5, Sm.ToothsToZoom.Count);
		Assert.False(Dc.Water.gameObject.activeSelf);
		// Six more seconds with no input bring the next cue.
		Play("wait 6");
		Assert.True(Saw("play hp-36"));
	}

	[Fact]
	public void ABrokenToothTakesItsOwnPartAndTheLightRestoresIt()
	{
		Minigame(4);
		// At level 4 both of the first two zoom targets are broken teeth.
		int first = Sm.ToothsToZoom[0], second = Sm.ToothsToZoom[1];
		var part = GameObject.Find("PartSlot0").transform.GetChild(0);
		// The first slot's part dropped on the second tooth springs back into its slot, and that
		// tooth keeps layer 11.
		Play($"drag PartSlot0 T_{second} 1\nwait 1.2");
		Assert.Equal(Vector3.zero, part.localPosition);
		Assert.Equal(11, Tooth(second).gameObject.layer);
		// On its own tooth the part fits: layer 25, the seal sprite, its particles and the light's
		// indicator.
		Play($"drag PartSlot0 T_{first} 1\nwait 0.6");
		Assert.True(Saw("play Вставляем кусочек зуба"));
		Assert.True(Saw("play hp-37"));
		Assert.Equal(25, Tooth(first).gameObject.layer);
		Assert.True(Tooth(first).Sealed.enabled);
		Assert.True(Dc.SealParticlesPull[first].activeSelf);
		Assert.True(Light.Instance.Indicator.GetComponent<SpriteRenderer>().enabled);
		// The light held 1.2 s over the tooth restores it to layer 11, drops Partless from two to
		// one and moves the camera on to the second tooth.
		Play($"down Light\nmove T_{first} 1\nwait 1.2\nup\nwait 2");
		Assert.False(Tooth(first).IsPartless);
		Assert.Equal(11, Tooth(first).gameObject.layer);
		Assert.Equal(1, Sm.GetDiseaseCount(Disease.Partless));
		Assert.Equal((Vector2)Tooth(second).transform.position, (Vector2)Camera.main.transform.position);
	}

	[Fact]
	public void TheDrillTakesTheCariesOffUnlessItLeaves()
	{
		Minigame(1);
		int tooth = Sm.CariesIndexes[0];
		var caries = GameObject.Find("Caries");
		// Picked up and put down before its starting sound ends: the working sound does not follow.
		Play("down Drill\nmove 0,3 0.1\nup\nwait 2");
		Assert.True(Saw("play drill_start"));
		Assert.False(Saw("play drill"));
		// The drill lying in its tray drills nothing that passes under it.
		var spot = caries.transform.position;
		// The caries is moved under the head of the drill lying in its tray.
		caries.transform.position = Dc.Drill.GetComponentInChildren<DrillsHead>().transform.position;
		Play("wait 1.5");
		Assert.False(Saw("vibrate"));
		Assert.Equal(1, caries.GetComponent<SpriteRenderer>().color.a);
		// Put back, so that the later drilling hits it in place.
		caries.transform.position = spot;
		// Half a second on the caries before pulling away only fades it: it vibrates, plays
		// drill_low and leaves alpha between 0.1 and 0.9.
		Play("down Drill\nmove Caries 1\nwait 0.5\nmove 0,3 0.2\nwait 2\nup\nwait 1");
		Assert.True(Saw("vibrate"));
		Assert.True(Saw("play drill_low"));
		Assert.True(caries.activeSelf);
		float alpha = caries.GetComponent<SpriteRenderer>().color.a;
		Assert.InRange(alpha, 0.1f, 0.9f);
		// A full hold hides the caries, shows the tooth's Seal and moves its index from
		// CariesIndexes to SealIndexes.
		Play(Drill);
		Assert.False(caries.activeSelf);
		Assert.True(caries.transform.parent.Find("Seal").gameObject.activeSelf);
		Assert.Equal(new[] { tooth }, Sm.SealIndexes);
		Assert.Empty(Sm.CariesIndexes);
	}

	[Fact]
	public void TheSealProbeTakesMaterialAndSealsTheDrilledTooth()
	{
		Minigame(1);
		Play(Drill);
		// The seal probe over the tooth waiting for a seal plays hp-40 and points to the material.
		Play($"down SealProbe\nmove T_{Sm.SealIndexes[0]} 1");
		Assert.True(Saw("play hp-40"));
		Assert.True(SealMaterial.Instance.Indicator.GetComponent<SpriteRenderer>().enabled);
		Play("move material 1");
		Assert.True(Saw("play Nab smes"));
		// Touching the material sets its x scale to 0.875, compared to three decimals.
		Assert.Equal(0.875f, SealMaterial.Instance.transform.localScale.x, 3);
		// Spread on the Seal, the tooth leaves SealIndexes for LightIndexes and its seal becomes
		// curable.
		Play("move Seal 1\nup\nwait 0.6");
		Assert.True(Saw("play Нанесение пасты"));
		Assert.True(Saw("play hp-37"));
		Assert.True(Light.Instance.Indicator.GetComponent<SpriteRenderer>().enabled);
		Assert.True(GameObject.Find("Seal").GetComponent<SealState>().CanLight);
		Assert.Empty(Sm.SealIndexes);
		Assert.Single(Sm.LightIndexes);
	}

	[Fact]
	public void TheLightCuresTheLastToothAndTheMinigameEnds()
	{
		Minigame(1);
		// The whole chain in one script: drill, probe to material then Seal, and the light held
		// 1.5 s on the Seal.
		Play(Drill + "down SealProbe\nmove material 1\nmove Seal 1\nup\ndown Light\nmove Seal 1\nwait 1.5\nup");
		Assert.Equal(0, GameObject.Find("Seal").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0, Sm.GetDiseaseCount(Disease.Caries));
		// With no caries left, six seconds take the drill more than 9 units left of the camera
		// centre and zoom back out to 5.
		Play("wait 6");
		Assert.True(Dc.Drill.position.x - Camera.main.transform.position.x < -9);
		Assert.Equal(5, Camera.main.orthographicSize);
		Play("wait 3");
		// The saliva tube's indicator shows next.
		Assert.True(SalivaTube.Instance.IndicatorPart1.enabled);
	}

	[Fact]
	public void TheMidGameRinseOnTheFourthMove()
	{
		// Fixed seed, so the random draws repeat from run to run.
		UnityEngine.Random.InitState(1);
		Minigame(4);
		// Three teeth treated as the light does it: the camera's fourth move, with five teeth left.
		foreach (var t in Sm.ToothsToZoom.Take(3).ToList())
		{
			// Each removal is followed by a camera move, as curing by light does; three of these
			// after the first zoom give the fourth move.
			Sm.RemoveToothToZoom(t);
			Sm.MoveCameraToNext();
		}
		// The rinse shows hp-41, sends the drill and light tray more than 9 units off each side,
		// grows the water to 1.3 and hides the light.
		Play("wait 5.5");
		Assert.True(Saw("play hp-41"));
		Assert.True(Dc.Drill.position.x - Camera.main.transform.position.x < -9);
		Assert.True(Dc.Lighter.position.x - Camera.main.transform.position.x > 9);
		Assert.Equal(1.3f, Dc.Water.localScale.x, 3);
		Assert.Equal(5, Camera.main.orthographicSize);
		Assert.False(Light.Instance.GetComponent<SpriteRenderer>().enabled);
		// Three seconds of water on the teeth half fill the indicator, and the view stays zoomed
		// out.
		Play("down Water\nmove ToothEdjectPolygon 1\nwait 3");
		Assert.InRange(Sm.waterHead.Indicator2.fillAmount, 0.5f, 0.9f);
		Assert.Equal(5, Camera.main.orthographicSize);
		// 2.5 more seconds complete it: hasDamped, the light back, a close-up of 2, and the drill
		// 2.5 to 3.6 units left of centre.
		Play("wait 2.5\nup\nwait 5");
		Assert.True(Sm.hasDamped);
		Assert.True(Light.Instance.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(2, Camera.main.orthographicSize);
		Assert.InRange(Dc.Drill.position.x - Camera.main.transform.position.x, -3.6f, -2.5f);
	}
}
