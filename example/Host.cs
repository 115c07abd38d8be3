// The host's part: registers a setup for each scene name the scripts load, plays 60 frames a game second, and turns
// the commands of the start (wait, key, down, move, up, tap, drag, click, #) into frames, pointer and key input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
	/// <summary>Registers the scene setups, sets the screen (in pixels) and loads the first scene.</summary>
	public static void Start(string scene, int width = 1920, int height = 1080)
	{
		Screen.SetResolution(width, height, true);
		Engine.Scenes["MainMenu"] = MainMenuScene.Build;
		Engine.Scenes["Cabinet"] = CabinetScene.Build;
		Engine.Scenes["Lift"] = LiftScene.Build;
		Engine.Scenes["Corridor"] = CorridorScene.Build;
		Engine.Scenes["DentistsCabinetPatients"] = PatientsScene.Build;
		Engine.Scenes["DentistsCabinet"] = DentistsCabinetScene.Build;
		Engine.Scenes["Rate"] = RateSceneSetup.Build;
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		int hash = line.IndexOf('#');
		var words = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float Seconds(int i, float def) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : def;
		switch (words[0])
		{
			case "wait":
				Engine.Run(Seconds(1, 1));
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Engine.Frame();
				break;
			case "down":
				Input.SetPointer(Point(words[1]), true);
				Engine.Frame();
				break;
			case "move":
				Move(Point(words[1]), Seconds(2, 0.5f));
				break;
			case "up":
				Input.SetPointer(Input.mousePosition, false);
				Engine.Frame();
				break;
			case "tap":
				Command("down " + words[1]);
				Command("up");
				break;
			case "drag":
				Command("down " + words[1]);
				Move(Point(words[2]), Seconds(3, 0.5f));
				Command("up");
				break;
			case "click":
				if (!ExecuteEvents.Click(words[1]))
					Engine.Print("no button " + words[1]);
				Engine.Frame();
				break;
			default:
				Engine.Print("unknown command " + words[0]);
				break;
		}
	}

	static void Move(Vector3 to, float seconds)
	{
		var from = Input.mousePosition;
		bool down = Input.GetMouseButton(0);
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 1; i <= frames && !Engine.Quit; i++)
		{
			Input.SetPointer(Vector3.Lerp(from, to, (float)i / frames), down);
			Engine.Frame();
		}
	}

	/// <summary>A point in screen pixels from `X,Y` in world units or the name of an active GameObject.</summary>
	static Vector3 Point(string p)
	{
		var xy = p.Split(',');
		Vector3 world;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
			world = new Vector3(x, y);
		else
		{
			var go = GameObject.Find(p);
			if (go == null)
			{
				Engine.Print("no object " + p);
				return Input.mousePosition;
			}
			world = go.transform.position;
		}
		if (Camera.main == null)
		{
			Engine.Print("no camera");
			return Input.mousePosition;
		}
		var screen = Camera.main.WorldToScreenPoint(world);
		return new Vector3(screen.x, screen.y, 0);
	}
}
