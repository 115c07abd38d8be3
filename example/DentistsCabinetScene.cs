// The DentistsCabinet scene: the surgery. The main camera, the managers (DentistsCabinet, SpawnManager,
// CameraAspectBehaviour), the mouth (24 teeth with their debris, caries, seal spots and gums, the implants and parts),
// the saliva pool, the zones, the bacteria and smell clouds, every tool on its tray, the braces trays and the finish
// button. Teeth: upper row 0-11 at y 1, lower row 12-23 at y -1.4, x from -2.75 in steps of 0.5, named T_0..T_23.
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.LightningBolt;
using UnityEngine;
using B = Build;
using H = GR_Alignment.hAlignment;

/// <summary>
/// Builds the surgery scene in code from the Build helpers and wires what it makes into the
/// DentistsCabinet and SpawnManager components, which share one "Surgery" object. The private
/// helpers sit on top of Build: Spr makes a sprite object whose sorting layer follows its order, R
/// fetches and toggles that sprite's renderer, and Tool, Water, Cloud and Piece assemble the
/// repeated compound objects. Build runs top to bottom, and the order matters: the teeth exist
/// before the nippers copy their positions, each tray exists before its tools are parented to it,
/// and all twelve state slots are filled before the array goes to dc.Instruments. Many parts start
/// inactive or with their renderer off, for the scene's scripts to switch on.
/// </summary>
public static class DentistsCabinetScene
{
	/// <summary>A sprite of the given size on a new object, at a sorting order and layer.</summary>
	static GameObject Spr(string name, Transform parent, float x, float y, float w, float h, int order = 1, int layer = 0, string tag = null)
	{
		var go = B.Obj(name, parent, x, y, tag, layer);
		// Order 5 and above goes to the "Instruments" sorting layer and anything lower to
		// "Default". A tool at 5 and its cover at 6 are on Instruments, while its shadow at 4
		// stays on Default.
		B.Sprite(go, w, h, order, order >= 5 ? "Instruments" : "Default");
		return go;
	}

	/// <summary>The object's sprite renderer, shown or hidden.</summary>
	static SpriteRenderer R(GameObject go, bool on = true)
	{
		// Every call passes an object made by Spr, so the renderer is there to toggle.
		var r = go.GetComponent<SpriteRenderer>();
		r.enabled = on;
		return r;
	}

	/// <summary>A spot on a tooth (solid, so the tooth and it send each other nothing), inactive until spawned.</summary>
	static GameObject Spot(string name, Transform parent, string tag, float y, float size)
	{
		// Order 3 draws the spot over its tooth, which uses order 2. Both sit on the Default
		// layer.
		var go = Spr(name, parent, 0, y, size, size, 3, 0, tag);
		B.Box(go, size, size);
		go.SetActive(false);
		return go;
	}

	static T Trigger<T>(GameObject go, float w, float h) where T : Component
	{
		// The collider goes on first, so it is already on the object when T is added. The method
		// returns the T, not the collider.
		B.Box(go, w, h, true);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// With playOnAwake off, none of these systems start by themselves.
	/// </summary>
	static ParticleSystem Particles(GameObject go) => B.Add<ParticleSystem>(go, p => p.playOnAwake = false);

	/// <summary>A tray, aligned by GR_Alignment to its side of the screen when it slides in.</summary>
	static Transform Tray(string name, Transform parent, float x, float y, H h, float size = 2)
	{
		var go = Spr(name, parent, x, y, size, size);
		B.Add<GR_Alignment>(go, a => a.hAlign = h);
		return go.transform;
	}

	/// <summary>A tool as its tray's first child: sprite, collider, state, cover and shadow; its head at its middle.</summary>
	static T Tool<T>(string name, Transform tray, float w, float h, string song, out InstrumentState state) where T : BaseInstrument
	{
		// Order 5 puts the tool on the Instruments sorting layer, and its object layer is 10.
		var go = Spr(name, tray, 0, 0, w, h, 5, 10);
		if (typeof(T) == typeof(SalivaTube))
			B.Add<PolygonCollider2D>(go, c => c.points = new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) });
		else
			B.Box(go, w, h);
		var cover = Spr("Cover", go.transform, 0, 0, w, h, 6);
		cover.SetActive(false);
		// The state goes into a local as well as the out parameter, because C# lambdas cannot
		// capture out parameters.
		var s = state = go.AddComponent<InstrumentState>();
		// B.Add runs the initialiser right after AddComponent, so T's fields are set before Tool
		// returns.
		return B.Add<T>(go, t =>
		{
			t.StateController = s;
			t.DisabledCover = R(cover);
			// The shadow is offset 0.1 right and 0.1 down. At order 4 it stays on Default, behind
			// the tool.
			t.Shadow = R(Spr("Shadow", go.transform, 0.1f, -0.1f, w, h, 4));
			// Only the tool's own renderer is listed here. The tube later replaces this array with
			// three renderers.
			t.Drawers = new[] { R(go) };
			t.StartScale = t.MovingScale = 1;
			t.MovingScaleIPad = 0.9f;
			t.InstrumentsSong = song;
		});
	}

	static WaterHead Water(Water water, bool start)
	{
		var head = B.Obj("WaterHead", water.transform, 0, 0);
		B.Obj("Tip", head.transform);
		// The two Images sit on plain objects and start hidden. Fill becomes Indicator and Fill2
		// becomes Indicator2.
		var images = new[] { "Fill", "Fill2" }.Select(n => B.Add<UnityEngine.UI.Image>(B.Obj(n, water.transform), i => i.enabled = false)).ToArray();
		water.WaterStream = Particles(B.Obj("Stream", water.transform));
		var box = B.Box(head, 0.3f, 0.3f, true);
		// The head's trigger starts disabled.
		box.enabled = false;
		// StartMode is true for the water tool of the first part and false for the minigame's one.
		return water.Head = B.Add<WaterHead>(head, w => { w.StartMode = start; w.Indicator = images[0]; w.Indicator2 = images[1]; });
	}

	public static void Build()
	{
		var cam = B.Camera();
		var bars = B.Obj("Background Camera");
		bars.AddComponent<Camera>();
		bars.AddComponent<ControllingCameraAspectScript>();
		B.Obj("Lightning").AddComponent<LightningBoltScript>();
		// The lambda looks up DentistsCabinet.Instance when the button is clicked, not when the
		// scene is built.
		B.Button("Restart", B.UI("Canvas").transform, () => DentistsCabinet.Instance.Res());

		var managers = B.Obj("Surgery");
		var dc = managers.AddComponent<DentistsCabinet>();
		var sm = managers.AddComponent<SpawnManager>();
		// The side offsets mirror each other: right is negative x and left positive. Only the 4:3
		// pair also rises 0.2 in y.
		B.Add<CameraAspectBehaviour>(managers, a =>
		{
			a.rightOffsets16t9 = new Vector2(-0.2f, 0); a.leftOffsets16t9 = new Vector2(0.2f, 0);
			a.rightOffsets16t10 = new Vector2(-0.3f, 0); a.leftOffsets16t10 = new Vector2(0.3f, 0);
			a.rightOffsets4t3 = new Vector2(-0.4f, 0.2f); a.leftOffsets4t3 = new Vector2(0.4f, 0.2f);
		});
		// These lists start empty but not null, and the scripts fill them.
		dc.Napkins = new List<Transform>();
		dc.ToothsParts = new List<Transform>();
		dc.CariesParticlesPull = new List<GameObject>();
		dc.SealParticlesPull = new List<GameObject>();
		dc.GarbageParticlesPull = new List<GameObject>();
		dc.GymParticlesPull = new List<GameObject>();
		sm.CariesIndexes = new List<int>(); sm.GarbageIndexes = new List<int>(); sm.GymIndexes = new List<int>();
		sm.BrokenIndexes = new List<int>(); sm.YellowIndexes = new List<int>(); sm.ToothsToZoom = new List<int>();
		sm.TreatedTooths = new List<int>(); sm.SealIndexes = new List<int>(); sm.LightIndexes = new List<int>();

		// The patient: the four animals (one shown), the lips and their colours.
		dc.Patients = B.Obj("Patients").transform;
		// All four animals start inactive.
		foreach (var animal in new[] { "Racoon", "Cat", "Pig", "Puma" })
			B.Obj(animal, dc.Patients).SetActive(false);
		dc.Lips = R(Spr("Lips", null, 0, -0.2f, 8, 5, 0));
		dc.LipsColors = new List<Color32> { new Color32(120, 70, 60, 255), new Color32(230, 120, 130, 255), new Color32(240, 150, 160, 255), new Color32(200, 110, 80, 255) };
		dc.ParticlesContainer = B.Obj("Particles").transform;
		dc.Backlight = Engine.Prefab(B.Obj("Backlight"));
		Particles(dc.Backlight);

		// The zones: the mouth (water, brush bubbles), the saliva corner, the pulling-out zone, the braces.
		var mouth = B.Obj("ToothEdjectPolygon", null, 0, -0.2f, null, 12);
		// The mouth trigger is centred at y -0.2 and spans 7.5×4.4, on object layer 12.
		B.Box(mouth, 7.5f, 4.4f, true);
		B.Box(B.Obj("SalivaZone", null, 4.2f, -2.6f, "Saliva"), 1.2f, 1.2f, true);
		var zone = B.Obj("BracketsZone", null, 0, -0.2f, "BracketsZone");
		// This 7×0.5 strip across the mouth gets its NippersHead once the nippers are built.
		var pull = Trigger<EdjectPolygon>(B.Obj("PullZone", null, 0, -0.2f), 7, 0.5f);
		// Types holds Braces1 to Braces6 in order, all inactive at order 3 under the zone.
		Trigger<BracketsZone>(zone, 6, 3).Types = Enumerable.Range(1, 6).Select(i =>
		{
			var t = Spr("Braces" + i, zone.transform, 0, 0, 6, 3, 3);
			t.SetActive(false);
			return t;
		}).ToArray();

		// The saliva pool (rises from -3.2 to -2.2) and its four frames.
		dc.SalivasPoints = new[] { -3.2f, -2.2f };
		// The pool starts at the lower value of SalivasPoints, -3.2, and the frames sit at the
		// upper one, -2.2.
		var pool = Spr("SalivaPool", null, 0, -3.2f, 7, 1, 3);
		pool.SetActive(false);
		var frames = B.Obj("SalivaFrames", null, 0, -2.2f);
		for (int i = 0; i < 4; i++)
			Spr("Frame" + i, frames.transform, 0, 0, 7, 1, 3).SetActive(false);
		// Saliva lists the pool first, then the frames.
		dc.Saliva = new[] { pool.transform, frames.transform };

		// The teeth, each with its spots (debris, caries, seal, gum), sealed overlay, part prefab and implant.
		dc.ImplantsContainer = B.Obj("Implants", null, 0, 8).transform;
		var teeth = B.Obj("Teeth");
		dc.Tooths = new List<Tooth>();
		for (int i = 0; i < 24; i++)
		{
			bool top = i < 12;
			string row = top ? "Top" : "Bottom";
			// For example, i = 13 is in the lower row: x = -2.75 + 0.5 × 1 = -2.25, y = -1.4, tag
			// "Tooth/13", order 2, layer 11.
			var go = Spr("T_" + i, teeth.transform, -2.75f + 0.5f * (i % 12), top ? 1 : -1.4f, 0.45f, 0.8f, 2, 11, "Tooth/" + i);
			B.Box(go, 0.45f, 0.8f);
			var spots = B.Obj("Spots", go.transform).transform;
			var debris = B.Obj("Debris", spots).transform;
			Spot("Garbage", debris, "Garbage/" + row, 0, 0.3f).AddComponent<Garbage>();
			Spot("Tartar", debris, "Tartar/" + row, 0, 0.3f);
			Spot("Caries", spots, "Caries", 0, 0.25f);
			Spot("Seal", spots, "Seal", 0, 0.25f).AddComponent<SealState>();
			// The gum sits 0.55 toward the gum line: up for the upper row, down for the lower one.
			Spot("Gum", spots, "Gum/" + row, top ? 0.55f : -0.55f, 0.4f);
			// The part is made at the root, on the Instruments sorting layer and object layer 10,
			// with a trigger and a tag by tooth index.
			var part = Spr("Part" + i, null, 0, 0, 0.45f, 0.4f, 6, 10, "Part/" + i);
			B.Box(part, 0.45f, 0.4f, true);
			B.Obj("Shadow", part.transform);
			part.AddComponent<MovableObject>().StartScale = Vector3.one;
			// The implant carries the same "Tooth/i" tag as its tooth, on layer 14, and starts
			// inactive.
			var implant = Spr("Implant" + i, dc.ImplantsContainer, 0, 0, 0.45f, 0.8f, 6, 14, "Tooth/" + i);
			B.Box(implant, 0.45f, 0.8f, true);
			B.Obj("Shadow", implant.transform);
			implant.AddComponent<ImplantMovable>();
			implant.SetActive(false);
			dc.Tooths.Add(B.Add<Tooth>(go, t =>
			{
				t.PartPrefab = Engine.Prefab(part);
				// The sealed overlay is the same size as the tooth, with its renderer hidden.
				t.Sealed = R(Spr("Sealed", go.transform, 0, 0, 0.45f, 0.8f, 3), false);
				// The broken sprite is 0.5 high, shorter than the 0.8 of a whole tooth.
				t.Destroyed = Sprite.Blank("Broken", 0.45f, 0.5f);
				t.WhiteColor = new Color32(255, 255, 255, 255);
				t.YellowColor = new Color32(240, 220, 110, 255);
			}));
		}

		// The anaesthesia points (Gum/None) with the syringe's indicators, and its text.
		var indicators = new[] { 1.65f, -2.05f }.Select((y, i) =>
		{
			// The point at y 1.65 lies above the upper row and the one at -2.05 below the lower
			// row. Indicator1 is the upper one.
			var point = B.Obj("Anaesthesia" + (i + 1), null, 0, y, "Gum/None");
			B.Box(point, 0.4f, 0.3f);
			return Particles(B.Obj("Indicator" + (i + 1), point.transform));
		}).ToArray();
		sm.Indicator1 = indicators[0];
		sm.Indicator2 = indicators[1];
		sm.SyringeText = B.Obj("SyringeText");

		// Eight bacteria wandering between four points around where they sit.
		sm.Bacteriums = Enumerable.Range(0, 8).Select(i =>
		{
			// For example, i = 5 gives x = -2.25 + 1.5 × 1 = -0.75 and y = -1.2, the lower line.
			// Its points are ±0.4 in x and ±0.3 in y around that.
			float x = -2.25f + 1.5f * (i % 4), y = i < 4 ? 0.9f : -1.2f;
			var go = Spr("Bacterium" + (i + 1), null, x, y, 0.4f, 0.4f, 40, 10, "Bakteria");
			B.Add<CircleCollider2D>(go, col => col.radius = 0.2f);
			B.Add<Rigidbody2D>(go);
			// The animator starts disabled.
			B.Add<Animator>(go, a => a.enabled = false);
			return B.Add<Bacterium>(go, b =>
			{
				b.Speed = 0.4f;
				b.Points = new[] { new Vector2(x - 0.4f, y), new Vector2(x + 0.4f, y), new Vector2(x, y + 0.3f), new Vector2(x, y - 0.3f) };
			});
		}).ToList();

		// The two smell clouds, each at one of three places in the mouth.
		var clouds = B.Obj("Smells").transform;
		// Each cloud is shared by reference between SpawnManager and DentistsCabinet.
		sm.cloud1 = dc.FirstCloud = Cloud(clouds, 1, -1.5f);
		sm.cloud2 = dc.SecondCloud = Cloud(clouds, 2, 1.5f);

		// The trays of the first part of the treatment: right and left of the screen, sliding in from off screen.
		dc.Dandruff = Tray("MagnifierTray", null, 10.3f, 3.9f, H.right);
		dc.Probe = Tray("ProbeTray", null, 10.3f, 1.82f, H.right);
		dc.SalivaI = Tray("TubeTray", null, 10.3f, -0.68f, H.right);
		dc.Nippers = Tray("NippersTray", null, 10.3f, -0.68f, H.right);
		dc.Toothbrush = Tray("BrushTray", null, -10.3f, 3.9f, H.left);
		dc.WaterStart = Tray("StartWaterTray", null, -10.3f, 1.82f, H.left);
		dc.Spray = Tray("SprayTray", null, -10.3f, -0.68f, H.left);
		dc.Syringe = Tray("SyringeTray", null, -10.3f, -3.18f, H.left);
		// The minigame's trays: inactive, under the camera (it zooms to size 2 on each tooth).
		var last = new[] { "DrillTray", "GlassTray", "SealProbeTray", "PartsTray", "WaterTray", "LightTray" }.Select((n, i) =>
		{
			// For example, i = 4, the WaterTray, lands at x 5, y 1.2 − 1.2 × 1 = 0, aligned right.
			// The first three go left at x -5.
			var t = Tray(n, cam.transform, i < 3 ? -5 : 5, 1.2f - 1.2f * (i % 3), i < 3 ? H.left : H.right, 1);
			// The camera sits at z -10, so local z +10 brings each tray back to world z 0, the
			// plane of the rest of the scene.
			t.localPosition += Vector3.forward * 10;
			t.gameObject.SetActive(false);
			return t;
		}).ToList();
		sm.LastInstruments = last;
		// The list order fixes the mapping: Drill, Glass, Sailprobe, Toothparts, Water, Lighter.
		dc.Drill = last[0]; dc.Glass = last[1]; dc.Sailprobe = last[2]; dc.Toothparts = last[3]; dc.Water = last[4]; dc.Lighter = last[5];
		// The five slots step down by 0.18, from 0.36 to -0.36.
		dc.ToothsPartsPositions = Enumerable.Range(0, 5).Select(i => B.Obj("PartSlot" + i, dc.Toothparts, 0, 0.36f - 0.18f * i).transform).ToList();
		// At y 7 the implants tray starts above the view, with its five slots at x -2 to 2.
		var implants = Spr("ImplantsTray", null, 0, 7, 5.5f, 1.2f);
		sm.ImplantsNapkin = implants.transform;
		dc.ToothsImplantsPositions = Enumerable.Range(0, 5).Select(i => B.Obj("ImplantSlot" + i, implants.transform, -2 + i).transform).ToList();

		// The tools. Instruments in the order the code indexes them: 0 syringe, 5 magnifier, 6 and 7 the sprays.
		var states = new InstrumentState[12];
		// The tube's state is discarded, so the tube has no slot in Instruments.
		var tube = Tool<SalivaTube>("Tube", dc.SalivaI, 1.6f, 0.5f, "tube", out _);
		sm.SalivasNapkin = dc.SalivaI;
		sm.SalivasInstrument = tube.transform;
		// The tube's next tray is the nippers tray, which shares its place on screen.
		tube.NextInstrument = dc.Nippers;
		tube.IndicatorScale = 1.2f;
		tube.StartIndicator = Spr("Hint", tube.transform, 0, 0, 1.8f, 0.7f, 7);
		tube.StartIndicator.SetActive(false);
		tube.IndicatorPart1 = R(Spr("Pulse1", tube.transform, -0.4f, 0, 0.8f, 0.6f, 7), false);
		tube.IndicatorPart2 = R(Spr("Pulse2", tube.transform, 0.4f, 0, 0.8f, 0.6f, 7), false);
		var tubeEnd = Spr("TubeEnd", tube.transform, -0.6f, 0, 0.4f, 0.5f, 6);
		tubeEnd.SetActive(false);
		// The drawers become the tube's own renderer, TubeBack, and TubeEnd, whose object is
		// inactive.
		tube.Drawers = new[] { tube.Drawers[0], R(Spr("TubeBack", tube.transform, 0.6f, 0, 0.4f, 0.5f, 5)), R(tubeEnd) };

		var syringe = Tool<Syringe>("Syringe", dc.Syringe, 1.4f, 0.4f, "syringe", out states[0]);
		syringe.tag = "Syringe";
		syringe.Head = Trigger<SyringeHead>(B.Obj("SyringeHead", syringe.transform), 0.2f, 0.2f);
		syringe.Head.Syringe = syringe;
		// The piston starts 0.5 along the syringe, and its completed position is 0.2.
		syringe.Piston = B.Add<Piston>(Spr("Piston", syringe.transform, 0.5f, 0, 0.4f, 0.2f, 6), p => p.CompletedPosition = new Vector3(0.2f, 0));

		Trigger<ProbesHead>(B.Obj("ProbeHead", Tool<Probe>("Probe", dc.Probe, 1.4f, 0.3f, "probe", out states[1]).transform), 0.2f, 0.2f);

		var brush = Tool<Toothbtrush>("Brush", dc.Toothbrush, 1.4f, 0.4f, "brush", out states[2]);
		// Two triggers of the same size on separate children: BrushTreater gets the brush's state,
		// while ToothbrushHead gets the brush itself.
		Trigger<BrushTreater>(B.Obj("Treater", brush.transform), 0.4f, 0.6f).MainBehaviour = states[2];
		var bubbles = Trigger<ToothbrushHead>(B.Obj("BrushHead", brush.transform), 0.4f, 0.6f);
		bubbles.MainBehaviour = brush;
		bubbles.ToothbrushBubbles = Particles(bubbles.gameObject);

		var nippers = Tool<Nippers>("Nippers", dc.Nippers, 1.2f, 0.5f, "nippers", out states[3]);
		nippers.tag = "Nippers";
		// The 24 world positions are copied now, in tooth index order, so later moves of the teeth
		// do not change them.
		nippers.Positions = dc.Tooths.Select(t => (Vector2)t.transform.position).ToArray();
		nippers.RotationUP = new Vector3(0, 0, 90);
		nippers.RotationDOWN = new Vector3(0, 0, -90);
		pull.NippersHead = Trigger<NippersHead>(B.Obj("NippersHead", nippers.transform), 0.2f, 0.2f);
		pull.NippersHead.Parent = nippers;
		pull.NippersHead.BackPart = R(Spr("BackPart", nippers.transform, 0, 0, 1.2f, 0.5f, 2));

		Water(Tool<Water>("StartWater", dc.WaterStart, 1.2f, 0.5f, "water", out states[4]), true);

		// The magnifier is built by hand rather than through Tool. It uses Dandruff's own fields,
		// such as State, and order 4 keeps it on the Default sorting layer.
		var lens = Spr("Magnifier", dc.Dandruff, 0, 0, 5, 4, 4, 21);
		lens.transform.localScale = Vector3.one * 0.2929164f;
		B.Box(lens, 5, 4, true);
		var cover = Spr("Cover", lens.transform, 0, 0, 5, 4, 6);
		cover.SetActive(false);
		states[5] = lens.AddComponent<InstrumentState>();
		B.Add<Dandruff>(lens, d =>
		{
			d.State = states[5];
			d.DisabledCover = R(cover);
			d.MouthBack = R(Spr("MouthBack", null, 0, -0.2f, 8, 5, 3), false);
			d.Shadow = R(Spr("Shadow", lens.transform, 0.2f, -0.2f, 5, 4, 3));
			// Onto the middle of the mouth from the tray's place at 16:9.
			d.TreatPosition = new Vector3(-7.689f, -4.1f);
		});

		// The spray tray: the first spray, the extra napkin, the enabler (third) and the second spray.
		var sprays = new Spray[2];
		for (int i = 0; i < 2; i++)
		{
			var go = Spr(i == 0 ? "Spray" : "Spray2", dc.Spray, i == 0 ? -0.4f : 0.014f, 0, 0.6f, 1.2f, 5, 10);
			// Both spray colliders start disabled, and SprayEnabler holds references to them.
			B.Box(go, 0.6f, 1.2f).enabled = false;
			states[6 + i] = go.AddComponent<InstrumentState>();
			sprays[i] = B.Add<Spray>(go, s =>
			{
				// The initialiser runs inside B.Add, so it reads i as it is in this pass of the
				// loop.
				s.StateController = states[6 + i];
				s.Drawers = new[] { R(go) };
				s.Shadow = R(Spr("Shadow", go.transform, 0.1f, -0.1f, 0.6f, 1.2f, 4));
				s.Shadow2 = R(Spr("Shadow2", go.transform, -0.1f, -0.1f, 0.6f, 1.2f, 4));
				s.StartScale = s.MovingScale = s.MovingScaleIPad = 1;
				s.particles = B.Obj("particles", go.transform).transform;
				Particles(s.particles.gameObject);
				B.Box(B.Obj("head", go.transform), 0.3f, 0.3f, true);
			});
			if (i == 0)
				B.Obj("SprayNapkin", dc.Spray, 0.181f).transform.localScale = new Vector3(0.4362848f, 1, 1);
		}
		// Each spray points at the other.
		sprays[0].SecondSpray = sprays[1].transform;
		sprays[1].SecondSpray = sprays[0].transform;
		var sprayButton = Spr("SprayButton", dc.Spray, 0.5f, -0.7f, 0.6f, 0.4f, 6, 10);
		// Moving the button to index 2 shifts Spray2 to 3, and the napkin stays at index 1 for
		// GetChild(1) below.
		sprayButton.transform.SetSiblingIndex(2);
		B.Box(sprayButton, 0.6f, 0.4f);
		B.Add<SprayEnabler>(sprayButton, e =>
		{
			e.Spray1 = sprays[0].GetComponent<BoxCollider2D>();
			e.Spray2 = sprays[1].GetComponent<BoxCollider2D>();
			e.AdditiveNapkin = sprays[0].AdditiveNapkin = sprays[1].AdditiveNapkin = dc.Spray.GetChild(1);
			e.AdditiveSpray = sprays[1].transform;
			e.DisabledCover = R(Spr("Cover", sprayButton.transform, 0, 0, 0.6f, 0.4f, 7));
			e.DisabledCover.gameObject.SetActive(false);
		});

		// The minigame's tools: drill, material pot, seal probe, water, curing light (named Drill and Light).
		var drill = Tool<Drill>("Drill", dc.Drill, 0.8f, 0.25f, "drill_start", out states[8]);
		drill.InstrumentsSound = "drill";
		Trigger<DrillsHead>(B.Obj("DrillHead", drill.transform), 0.15f, 0.15f);
		var material = Spr("material", dc.Glass, 0, 0, 0.5f, 0.5f, 5, 10);
		B.Box(material, 0.5f, 0.5f);
		B.Add<SealMaterial>(material, m => m.Indicator = Spr("Indicator", material.transform, 0, 0, 0.5f, 0.5f, 6));
		// GetChild(0) is the Indicator, the pot's only child, and its renderer starts hidden.
		R(material.transform.GetChild(0).gameObject, false);
		var sealProbe = Tool<SealProbe>("SealProbe", dc.Sailprobe, 0.8f, 0.2f, "sealprobe", out states[9]);
		sealProbe.Head = Trigger<SealProbeHead>(B.Obj("SealProbeHead", sealProbe.transform), 0.15f, 0.15f);
		// The sealed sprite is 0.25, the same size as the seal spot on each tooth.
		sealProbe.Head.Sealed = Sprite.Blank("Sealed", 0.25f, 0.25f);
		sealProbe.Head.Material = R(Spr("Material", sealProbe.Head.transform, 0, 0, 0.15f, 0.15f, 6), false);
		sealProbe.Indicator = Spr("Indicator", sealProbe.transform, 0, 0, 0.8f, 0.2f, 6);
		R(sealProbe.Indicator, false);
		sealProbe.IndicatorScale = 1.2f;
		// The minigame water tool takes state slot 11 and the light takes slot 10, so the array
		// order is independent of the build order.
		sm.waterHead = Water(Tool<Water>("Water", dc.Water, 0.8f, 0.35f, "water", out states[11]), false);
		var light = sm.lightTemp = Tool<Light>("Light", dc.Lighter, 0.8f, 0.25f, "light", out states[10]);
		light.light = light;
		light.IndicatorScale = 1.2f;
		light.Lighter = R(Spr("Lighter", light.transform, 0.5f, 0, 0.3f, 0.3f, 6), false);
		light.Indicator = Spr("Indicator", light.transform, 0, 0, 0.8f, 0.25f, 6);
		R(light.Indicator, false);
		var lightHead = B.Obj("LightHead", light.transform);
		// The new collider's starting points are scaled to 30 percent. It is a trigger and starts
		// disabled.
		light.Treater = B.Add<PolygonCollider2D>(lightHead, p => { p.isTrigger = true; p.enabled = false; p.points = p.points.Select(v => v * 0.3f).ToArray(); });
		lightHead.AddComponent<LightHead>();
		// All twelve slots, 0 to 11, are filled by this point.
		dc.Instruments = states;

		// The braces: five trays coming up at the bottom, each a piece (T1..T5) and its overlay; the last also holds the
		// extra napkin with the sixth piece and its button. Then the finish button.
		sm.BracketsNapkins = new List<Transform>();
		var pieces = new List<Brackets>();
		for (int i = 0; i < 5; i++)
		{
			// Trays sit at x -6, -3, 0, 3 and 6, at y -7, below the view.
			var tray = Spr("BracesTray" + i, null, -6 + 3 * i, -7, 2.4f, 1.4f);
			B.Add<GR_Alignment>(tray, a => a.vAlign = GR_Alignment.vAlignment.bottom);
			sm.BracketsNapkins.Add(tray.transform);
			// (BracketsType)i takes the enum's values 0 to 4. The sixth piece names T6 directly.
			pieces.Add(Piece("Brace" + (i + 1), tray.transform, 0, (BracketsType)i));
			Spr("Overlay", tray.transform, 0, 0, 2.4f, 1.4f, 8).SetActive(false);
		}
		// The extra napkin and its button go on the last tray, the one at x 6.
		var extra = sm.BracketsNapkins[4];
		var braceButton = Spr("BracesButton", extra, 0.9f, -0.5f, 0.4f, 0.4f, 6, 10);
		B.Box(braceButton, 0.4f, 0.4f);
		var napkin = Spr("BracesNapkin", extra, 0.2f, 0, 1, 1.4f, 1);
		pieces.Add(Piece("Brace6", napkin.transform, 0, BracketsType.T6));
		B.Add<BracketsEnabler>(braceButton, e =>
		{
			// Type1 is the fifth piece, on the last tray, and Type2 is the sixth, on the napkin.
			// Both colliders start disabled.
			e.Type1 = pieces[4].GetComponent<BoxCollider2D>();
			e.Type2 = pieces[5].GetComponent<BoxCollider2D>();
			e.Type1.enabled = e.Type2.enabled = false;
			e.AdditiveNapkin = napkin.transform;
			e.AdditiveBracket = pieces[5].transform;
		});
		// The finish button starts at y -7, matching its StartPosition, and its FinishPosition is
		// 0.5.
		var finish = Spr("FinishButton", null, 7.9f, -7, 1.2f, 1.2f, 6, 5);
		B.Box(finish, 1.2f, 1.2f);
		B.Add<FinishButton>(finish, f => { f.StartPosition = -7; f.FinishPosition = 0.5f; });
	}

	static SmellsCloud Cloud(Transform parent, int n, float x)
	{
		var go = B.Obj("Cloud" + n, parent);
		// The trigger starts disabled.
		B.Add<CircleCollider2D>(go, col => { col.radius = 0.6f; col.isTrigger = true; col.enabled = false; });
		Particles(go);
		// For example, n = 1 with x = -1.5 gives (-1.5, 0.2), (-1.05, -0.4) and (-1.95, -0.2).
		return B.Add<SmellsCloud>(go, s => s.StartPositions = new[] { new Vector3(x, 0.2f), new Vector3(x * 0.7f, -0.4f), new Vector3(x * 1.3f, -0.2f) });
	}

	static Brackets Piece(string name, Transform tray, float x, BracketsType type)
	{
		// A piece is built like a tool, with an InstrumentState, its own renderer as the only
		// drawer, and two shadows offset to either side.
		var go = Spr(name, tray, x, 0, 1.2f, 0.4f, 5, 10);
		B.Box(go, 1.2f, 0.4f);
		return B.Add<Brackets>(go, b =>
		{
			b.Type = type;
			b.StateController = go.AddComponent<InstrumentState>();
			b.Drawers = new[] { R(go) };
			b.Shadow = R(Spr("Shadow", go.transform, 0.1f, -0.1f, 1.2f, 0.4f, 4));
			b.Shadow2 = R(Spr("Shadow2", go.transform, -0.1f, -0.1f, 1.2f, 0.4f, 4));
			b.MovingScale = 1;
		});
	}
}
