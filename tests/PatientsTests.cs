// The DentistsCabinetPatients scene: the patient arrives, the bill, the patient leaves.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the patients scene three times and checks what it plays, shows and loads. Each test seeds
/// the buffer with HandOn, starts the scene, then drives it with timed "wait" and "tap" script
/// lines through Play. It checks the logged lines afterwards: Played pulls out the sound names, and
/// Saw looks for a scene load or a stop.
/// </summary>
public class PatientsTests : GameTest
{
	/// <summary>Hands on what the corridor and the treatment hand on (SpawnManager's tally, BracketsZone's type).</summary>
	static void HandOn(string animal, string cabitet)
	{
		BufferManager.SetVar(BufferManager.Vars.Animal, animal);
		BufferManager.SetVar(BufferManager.Vars.Cabitet, cabitet);
		// Partless has a count of 12, above the cap of 9, so the bill plays "Parts" then "Num9"
		// for it.
		BufferManager.SetVar(BufferManager.Vars.Deseases, new Dictionary<Disease, int>
			{ { Disease.Yellow, 1 }, { Disease.Tartar, 3 }, { Disease.Black, 2 }, { Disease.Caries, 3 }, { Disease.Partless, 12 }, { Disease.Garbage, 4 } });
		BufferManager.SetVar(BufferManager.Vars.BracketsType, BracketsType.T3);
	}

	/// <summary>
	/// Substring(5) drops the five characters of "play ", so the line "play Brush" becomes "Brush".
	/// </summary>
	static List<string> Played => Lines.Where(l => l.StartsWith("play ")).Select(l => l.Substring(5)).ToList();

	[Fact]
	public void ThePatientArrives()
	{
		HandOn("Pig", "Start");
		Start("DentistsCabinetPatients");
		var patients = DentistsCabinetFirst.Instance.Patients;
		Play("wait 4");
		// Only the third patient is active after the pig's arrival.
		Assert.Equal(new[] { false, false, true, false }, patients.Cast<Transform>().Select(t => t.gameObject.activeSelf));
		Assert.Equal(new[] { "hp-9", "Otkr rta pasi" }, Played);
		// The next scene loads after the fourth second and by the sixth.
		Assert.False(Saw("scene DentistsCabinet"));
		Play("wait 2");
		Assert.True(Saw("scene DentistsCabinet"));
	}

	[Fact]
	public void TheBillFollowsTheTally()
	{
		HandOn("Cat", "Final");
		Start("DentistsCabinetPatients");
		var price = Price.Instance;
		Play("wait 1");
		Assert.Equal("T3", DentistsCabinetFirst.Instance.Patients.GetChild(1).GetComponent<Patient>().Brackets.sprite.name);
		Assert.Equal(1.5f, Camera.main.orthographicSize);
		Play("wait 12\ntap PriceButton\nwait 10");
		Assert.False(Saw("scene Cabinet"));
		Assert.Equal(new[] { "Сияние зубов", "hp-43", "Poyav zyita", "Brush", "Stone", "Num3", "Crushed", "Num2", "Syringe", "Num4",
			"Seal", "Num3", "Parts", "Num9", "Brackets", "hp-63" }, Played);
		// One line a kind billed, at the positions in turn: price, and count capped at 9.
		int[] shown = { 0, 3, 4, 5, 6, 7, 8, 9 };
		// The range yields ten flags, true only at the indices in shown, so items 1 and 2 must be
		// hidden.
		Assert.Equal(Enumerable.Range(0, 10).Select(shown.Contains), price.Items.Select(t => t.gameObject.activeSelf));
		// The k-th shown item must sit at Positions[k]; for example, item 3 sits at Positions[1].
		Assert.Equal(shown.Select(i => price.Positions[System.Array.IndexOf(shown, i)].position), shown.Select(i => price.Items[i].position));
		string Digits(int i) => string.Concat(price.Items[i].Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
		// Each price is read by joining the sprite names of the item's active digit children.
		Assert.Equal(new[] { "2", "23", "42", "14", "33", "39", "5", "61" }, shown.Select(Digits));
		Assert.True(price.LastPhrase);
		Assert.NotEqual(Vector3.one, price.transform.GetChild(0).localScale);
	}

	[Fact]
	public void ThePatientLeaves()
	{
		PlayerPrefs.SetInt("Level", 3);
		HandOn("Puma", "Final");
		Start("DentistsCabinetPatients");
		Play("wait 24\ntap PriceButton\nwait 5");
		// The advice is whatever plays after "hp-63"; its first entry must be one of hp-27 to
		// hp-32.
		var advice = Played.SkipWhile(s => s != "hp-63").Skip(1).ToList();
		Assert.Matches("^hp-(2[7-9]|3[0-2])$", advice[0]);
		Assert.Equal(new[] { "Пациент спрыгнул с кресла", "Пациент уходит" }, advice.Skip(1));
		Assert.Equal(new Vector3(-2.52f, 10.17f), DentistsCabinetFirst.Instance.PriceTransform.position);
		Assert.False(Saw("scene Cabinet"));
		Play("wait 4");
		Assert.True(Saw("scene Cabinet"));
		// The footsteps end with the scene.
		Assert.True(Saw("stop Пациент уходит"));
		// The level advances from the 3 set above to 4.
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.True(Cabinet.IsSecondPlay);
	}
}
