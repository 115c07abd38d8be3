/*
 * Drives level 3 of the dentist scene with scripted pointer input and checks how the black tooth
 * is treated. The syringe heals its gum, the nippers pull it only once that is done and only in
 * the right pose, and an implant from the tray fills the gap. Each test first calls Level3, which
 * saves the level, starts the scene, installs the tube and takes the tooth at the spawn manager's
 * first gym index. The Syringe and Nippers helpers build input scripts that the tests then replay.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level 3's black tooth: the syringe on its gum, the nippers and the implant.</summary>
public class BlackTeethTests : GameTest
{
	/// <summary>
	/// Heals the gum. The syringe is dragged onto the gum over one second, tapped to inject, and
	/// then three seconds pass while the injection finishes.
	/// </summary>
	const string Syringe = "drag Syringe Gum 1\nwait 0.5\ntap Syringe\nwait 3";
	static SpawnManager Sm => SpawnManager.Instance;
	static DentistsCabinet Dc => DentistsCabinet.Instance;
	int index;
	Tooth tooth;

	/// <summary>Level 3 with the saliva tube installed, the nippers' tray in; its one black tooth.</summary>
	void Level3()
	{
		PlayerPrefs.SetInt("Level", 3);
		Start("DentistsCabinet");
		Play("wait 3\ndrag Tube 4.2,-2.6 1\nwait 3");
		index = Sm.GymIndexes[0];
		tooth = Dc.Tooths[index];
	}

	/// <summary>
	/// At(7.7f, -1.4f) gives "7.7,-1.4" in every culture. Under a culture with decimal commas it
	/// would give "7,7,-1,4", which no longer splits into one x and one y.
	/// </summary>
	static string At(float x, float y) => string.Format(CultureInfo.InvariantCulture, "{0},{1}", x, y);

	/// <summary>The nippers swiped into a pose (up or down), along the tooth's row onto it, then pulled from the jaw.</summary>
	string Nippers(bool up)
	{
		var p = tooth.transform.position;
		// For up the nippers start at 7.7,0, otherwise at 7.7,-1.4. They slide to x 3.5 on the
		// tooth's row and onto it. They are then pulled across the middle: a tooth at y 1.2 is
		// pulled to y -1, and one at y -1.2 to y 0.5.
		return $"down Nippers\nmove {At(7.7f, up ? 0 : -1.4f)} 0.3\nmove {At(3.5f, p.y)}\nmove T_{index} 1\n"
			+ $"move {At(p.x, p.y > 0 ? -1 : 0.5f)} 1\nup\nwait 1.5";
	}

	[Fact]
	public void TheSyringeHealsTheBlackToothsGum()
	{
		Level3();
		Play("down Syringe\nmove 0,-3");
		var sparks = Dc.GymParticlesPull[index].GetComponent<ParticleSystem>();
		var gum = tooth.transform.GetChild(0).GetChild(3).gameObject;
		Assert.True(sparks.isPlaying);
		Assert.Equal(InstrumentsStates.Disabled, Dc.Instruments[3].State);
		Assert.False(GameObject.Find("Nippers").GetComponent<Collider2D>().enabled);
		Play("move Gum 1\nup\nwait 0.5");
		var syringe = GameObject.Find("Syringe").GetComponent<Syringe>();
		Assert.Equal(InstrumentsStates.OnMouth, syringe.StateController.State);
		Assert.InRange(Vector3.Distance(gum.transform.position, syringe.transform.position), 0, 0.4f);
		Play("tap Syringe\nwait 1");
		Assert.True(Saw("play Ykol"));
		Assert.InRange(syringe.Piston.transform.localPosition.x, 0.21f, 0.45f);
		Play("wait 1.1");
		Assert.False(gum.activeSelf);
		Assert.False(tooth.ISBadGum);
		Assert.False(sparks.isPlaying);
		Play("wait 1");
		Assert.InRange(Vector3.Distance(syringe.transform.parent.position, syringe.transform.position), 0, 0.01f);
		Assert.Equal(0, syringe.gameObject.layer);
		Assert.Equal(InstrumentsStates.AtStart, Dc.Instruments[3].State);
	}

	[Fact]
	public void TheNippersPullAHealedBlackToothInTheirPose()
	{
		Level3();
		// The pose that pulls is up for indexes below 12 and down for the rest. This try comes
		// before the gum is healed, so the tooth stays black.
		Play(Nippers(index < 12));
		Assert.True(Saw("play hp-17"));
		Assert.True(tooth.IsBlack);
		// The gum is healed now, but the nippers come in the other pose, so the pulling sound must
		// not be heard.
		Play(Syringe + "\n" + Nippers(index >= 12));
		Assert.False(Saw("play Вырываем зуб"));
		Play(Nippers(index < 12));
		Assert.True(Saw("play Вырываем зуб"));
		Assert.True(Saw("play hp-19"));
		Assert.False(tooth.IsBlack);
		Assert.False(tooth.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(3.57f, Sm.ImplantsNapkin.position.y, 2);
		Assert.Equal(0, GameObject.Find("Nippers").layer);
	}

	[Fact]
	public void TheImplantFillsTheGapAndDecoysFlyBack()
	{
		Level3();
		Play(Syringe + "\n" + Nippers(index < 12));
		var implant = tooth.Implant.gameObject;
		// An implant tagged Untagged is a decoy. Dropped on the gap, it flies back to its slot, to
		// within 0.01.
		var decoy = Sm.ImplantsNapkin.GetComponentsInChildren<ImplantMovable>().First(i => i.tag == "Untagged");
		Play($"drag ImplantsTray/{decoy.transform.parent.name} T_{index} 1\nwait 1.2");
		Assert.InRange(Vector3.Distance(decoy.transform.parent.position, decoy.transform.position), 0, 0.01f);
		// Slot 0 dropped at the centre, away from the tooth, leaves the black disease counted.
		// Only when dropped on the tooth does it fill the gap.
		Play($"drag ImplantsTray/ImplantSlot0 {At(0, 0)} 1\nwait 1.2");
		Assert.Equal(1, Sm.GetDiseaseCount(Disease.Black));
		Play($"drag ImplantsTray/ImplantSlot0 T_{index} 1\nwait 1.2");
		Assert.True(Saw("play Вставляем кусочек зуба"));
		Assert.False(implant.activeSelf);
		Assert.True(tooth.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0, Sm.GetDiseaseCount(Disease.Black));
		Assert.Equal(7, Sm.ImplantsNapkin.position.y, 2);
	}
}
