// The DentistsCabinetPatients scene: the doctor (Animator, pupils), the case, the fader, the braces sprites, the four
// patients in the order Racoon, Cat, Pig, Puma, and the price board with its items, positions, digits, phrases and button.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using B = Build;

public static class PatientsScene
{
	public static void Build()
	{
		// A run that starts here plays the visit as the corridor hands it on.
		if (BufferManager.GetVar(BufferManager.Vars.Animal) == null)
			BufferManager.SetVar(BufferManager.Vars.Animal, "Racoon");
		if (BufferManager.GetVar(BufferManager.Vars.Cabitet) == null)
			BufferManager.SetVar(BufferManager.Vars.Cabitet, "Start");
		B.Camera();
		var doctor = B.Obj("Peppa", null, -4, 0);
		var first = B.Add<DentistsCabinetFirst>(B.Obj("DentistsCabinetFirst"), f =>
		{
			f.Peppa = B.Add<Animator>(doctor);
			f.PeppasPupil1 = B.Obj("Pupil1", doctor.transform).transform;
			f.PeppasPupil2 = B.Obj("Pupil2", doctor.transform).transform;
			f.Case = B.Sprite(B.Obj("Case", null, 3, -2));
			f.Fader = B.Sprite(B.Obj("Fader"), 20, 12, 5);
			f.Fader.enabled = false;
			f.Brackets = Enumerable.Range(1, 6).Select(i => Sprite.Blank("T" + i)).ToList();
			f.Patients = B.Obj("Patients").transform;
		});
		foreach (var name in new[] { "Racoon", "Cat", "Pig", "Puma" })
		{
			var go = B.Obj(name, first.Patients, 0.7f, 0);
			go.SetActive(false);
			var animator = B.Add<Animator>(go);
			B.Clip(animator, "Joy", 4, "SetSmile@0.5", "DisableSmile@2", "Stay");
			B.Clip(animator, "GoAway", 1, "Jump@0.3", "GoAway");
			B.Add<Patient>(go, p =>
			{
				p.Mouth = B.Sprite(B.Obj("Mouth", go.transform, 0, 0.8f));
				p.Brackets = B.Sprite(B.Obj("Brackets", go.transform, 0, 0.8f));
				p.Smile = B.Sprite(B.Obj("Smile", go.transform, 0, 0.8f));
				p.Brackets.enabled = p.Smile.enabled = false;
				p.SmileStar = B.Add<ParticleSystem>(B.Obj("SmileStar", go.transform), s => s.playOnAwake = false);
			});
		}

		// The board waits above the screen; its first child is the button, then the positions and the items.
		var board = B.Obj("Price", null, -2.52f, 10.17f);
		first.PriceTransform = board.transform;
		var button = B.Obj("PriceButton", board.transform, 0, -2.6f, layer: 5);
		B.Box(button, 2, 1);
		B.Add<NonCanvasButton>(button, b =>
		{
			b.MainManeger = first;
			b.StartScale = Vector3.one;
			b.MovingScale = Vector3.one * 1.2f;
		});
		var price = board.AddComponent<Price>();
		foreach (var f in typeof(Price).GetFields().Where(f => f.FieldType == typeof(string)))
			f.SetValue(price, f.Name);
		price.Nums = Enumerable.Range(0, 10).Select(i => "Num" + i).ToArray();
		price.Phrases = new List<string>();
		price.Numbers = Enumerable.Range(0, 10).Select(i => Sprite.Blank(i.ToString())).ToList();
		price.Positions = Enumerable.Range(0, 10).Select(i => B.Obj("Position" + i, board.transform, 0, 2 - i * 0.4f).transform).ToList();
		// Digit places: one for a price, two for price and count, three for the total.
		int[] digits = { 1, 1, 1, 2, 2, 2, 2, 2, 1, 3 };
		price.Items = new List<Transform>();
		for (int i = 0; i < 10; i++)
		{
			var item = B.Obj("Item" + i, board.transform);
			item.SetActive(false);
			for (int d = 0; d < digits[i]; d++)
				B.Add<SpriteRenderer>(B.Obj("Digit" + d, item.transform, d * 0.3f));
			price.Items.Add(item.transform);
		}
	}
}
