// The start: dotnet run --project example -- [SCENE]; reads the host's commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// SEED=N makes the game's random choices the same on every run (Unity seeds them anew each start).
		if (int.TryParse(Environment.GetEnvironmentVariable("SEED"), out int seed))
			UnityEngine.Random.InitState(seed);
		// SCREEN=WxH plays on a screen of that size, as a device of that shape gives it (default 1920x1080).
		var screen = (Environment.GetEnvironmentVariable("SCREEN") ?? "1920x1080").Split('x');
		Host.Start(args.Length > 0 ? args[0] : "MainMenu", int.Parse(screen[0]), int.Parse(screen[1]));
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Host.Command(line);
	}
}
