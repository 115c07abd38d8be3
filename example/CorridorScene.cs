// The scene setup: the objects, components and fields that the scene's scripts look up.
// The corridor runner: lanes 1 (bottom) to 3 (top, along the doors), the boundary colliders line_1 and line_2 between
// them, three wrapping tiles with a door each and the lift tile, pools of patients, crutch users and static obstacles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

public static class CorridorScene
{
	static readonly float[] Lanes = { 0, -3f, -1.8f, -0.6f };

	public static void Build()
	{
		var corridor = B.Add<Corridor>(B.Obj("Corridor"), c =>
		{
			c.ScrollingSpeed = 3;
			c.LeftOffset = -15;
			c.DistanceToComplete = 40;
			c.LineCoordinates = Lanes;
			c.CamPositions = Lanes.Select(y => new Vector3(-3, y + 1, -20)).ToArray();
		});
		B.Camera().transform.position = new Vector3(0, 0, -20);
		B.Add<InputController>(B.Obj("InputController"));
		foreach (var (name, y) in new[] { ("line_1", -2.4f), ("line_2", -1.2f) })
			B.Box(B.Obj(name, null, 0, y), 60, 0.4f, true);
		B.Box(B.Obj("DoorCloser", null, 0, 1.2f), 0.2f, 0.6f, true);

		// The tiles: three of 12 units, each with a door (tagged Door, reaching down into lane 3) and its spawning point.
		corridor.ScrollingElements = new List<ScrollingElement>();
		for (int i = 0; i < 4; i++)
		{
			var tile = B.Obj(i < 3 ? "Tile" + i : "LiftTile", null, i < 3 ? i * 12 : 100);
			B.Add<Rigidbody2D>(tile);
			var points = new List<Transform>();
			if (i < 3)
			{
				B.Sprite(tile, 12, 10);
				var door = B.Obj("Door", tile.transform, -2, 0.6f, "Door");
				B.Box(door, 1.2f, 2, true);
				door.AddComponent<Animator>();
				door.AddComponent<DoorState>();
				points.Add(B.Obj("DoorPoint", tile.transform, -2, 0).transform);
			}
			corridor.ScrollingElements.Add(B.Add<ScrollingElement>(tile, s => s.SpawningPoints = points));
		}
		var lift = corridor.ScrollingElements[3].transform;
		corridor.LiftAnimatorLeft = B.Obj("LiftLeft", lift, -0.65f, 3).AddComponent<Animator>();
		corridor.LiftAnimatorRight = B.Obj("LiftRight", lift, 2.2f, 3).AddComponent<Animator>();

		// The pools: three patients and two crutch users, three static obstacles, all waiting inactive.
		corridor.ObstaclesContainer = B.Obj("Obstacles").transform;
		for (int i = 0; i < 5; i++)
		{
			var type = i < 3 ? ObsType.Patient : ObsType.Crutch;
			var o = Pooled(type.ToString() + i, corridor.ObstaclesContainer, "Obstacle", 0.6f);
			o.AddComponent<Animator>();
			B.Add<Obstacle>(o, b =>
			{
				b.type = type;
				b.StartYCoordinates = Lanes;
				b.HearingPositions = Lanes.Select(y => new Vector2(-2.8f, y)).ToArray();
				b.SpritesToReorder = new[] { o.GetComponent<SpriteRenderer>() };
			});
			B.Box(B.Obj("MainBodyDetector", o.transform), 0.6f, 0.6f, true).gameObject.AddComponent<MainBodyDetector>();
			B.Box(B.Obj("UnderCheck", o.transform), 0.2f, 0.1f, true).gameObject.AddComponent<UnderCheck>();
		}
		corridor.StaticObstaclesContainer = B.Obj("StaticObstacles").transform;
		for (int i = 0; i < 3; i++)
			B.Add<StaticObstacle>(Pooled("Static" + i, corridor.StaticObstaclesContainer, "StaticObstacle", 0.8f),
				s => s.StartYCoordinates = Lanes);

		// The hero, in lane 1: its collider tagged Player, its walk (the default state), hit, chat, sadness and idle.
		var hero = B.Obj("Peppa", null, -4, Lanes[1], "Player");
		B.Box(hero, 0.6f, 0.6f, true);
		hero.AddComponent<PappasBodyDetector>();
		var anim = hero.AddComponent<Animator>();
		anim.defaultState = "Walk";
		B.Clip(anim, "Walk", 0.6f, "Step@0.3", "Step");
		anim.AddClip("Hit", B.Clip(anim, "Hit", 1, "IsNotBuzy"), new HitStop());
		B.Clip(anim, "BeginSad", 1.5f, "GoAway");
		B.Clip(anim, "Hearing", 1).loop = true;
		B.Clip(anim, "Idle", 2);
		corridor.Peppa = B.Add<PeppasControllerCorridor>(hero, p =>
		{
			p.SpritesToReorder = new[] { B.Sprite(hero, 0.8f, 1.6f, 0, "Line_1") };
			p.AnimController = anim;
			p.Shadow = B.Sprite(B.Obj("Shadow", hero.transform, 0, -0.7f), 0.8f, 0.2f);
		});

		// The interface: progress bar, fader, head indicator and finish mark, five hearts, pause, resume and main menu.
		var canvas = B.UI("Canvas").transform;
		corridor.ProgressBar = B.UI("ProgressBar", canvas).AddComponent<Image>();
		corridor.Fader = B.Add<Image>(B.UI("Fader", canvas), f => f.color = new Color(0, 0, 0, 0));
		corridor.HeadIndicator = (RectTransform)B.UI("HeadIndicator", canvas, -300, 500).transform;
		corridor.Finish = (RectTransform)B.UI("Finish", canvas, 300, 500).transform;
		corridor.Health = Enumerable.Range(1, 5).Select(i => B.UI("Heart" + i, canvas).AddComponent<Image>()).ToArray();
		var ui = B.UI("UI", canvas).AddComponent<UIController>();
		var pauseFader = B.UI("PauseFader", canvas);
		pauseFader.SetActive(false);
		ui.Fader = pauseFader;
		ui.PauseButton = (RectTransform)B.Button("Pause", canvas, ui.BtnPause).transform;
		ui.ResumeButton = (RectTransform)B.Button("Resume", canvas, ui.BtnResume).transform;
		ui.MainMenuButton = (RectTransform)B.Button("MainMenu", canvas, ui.BtnMainMenu).transform;
		B.Button("Back", canvas, corridor.Back);
		ui.PauseButton.anchoredPosition = new Vector2(850, 450);
		ui.ResumeButton.anchoredPosition = new Vector2(470, 0);
		ui.MainMenuButton.anchoredPosition = new Vector2(-470, 0);
	}

	/// <summary>An inactive pooled obstacle: sprite, kinematic body and a trigger of the given width, tagged.</summary>
	static GameObject Pooled(string name, Transform pool, string tag, float width)
	{
		var o = B.Obj(name, pool, 0, 0, tag);
		B.Sprite(o, width, 1.2f);
		B.Add<Rigidbody2D>(o);
		B.Box(o, width, 0.6f, true);
		o.SetActive(false);
		return o;
	}
}
