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
		Host.Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Host.Command(line);
	}
}
