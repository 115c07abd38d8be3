// The base of the tests: each test starts from a fresh engine, its own PlayerPrefs file and the scripts' statics as
// they were at the start, registers the example's scene setups and plays through the host's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, (object value, object[] items)> statics;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		RestoreStatics();
		Engine.Reset();
		Engine.Output = null;
		PlayerPrefs.FilePath = prefs;
		UnityEngine.Random.InitState(7);
	}

	public void Dispose() => File.Delete(prefs);

	/// <summary>Puts every static field of the scripts back to its first value, and the contents of its collection.</summary>
	static void RestoreStatics()
	{
		var fields = typeof(ProgressManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral);
		if (statics == null)
		{
			statics = fields.ToDictionary(f => f, f =>
			{
				var v = f.GetValue(null);
				return (v, (v as IEnumerable)?.Cast<object>().ToArray());
			});
			return;
		}
		foreach (var (f, (v, items)) in statics)
		{
			if (!f.IsInitOnly)
				f.SetValue(null, v);
			if (v is Array a)
				Array.Copy(items, a, items.Length);
			else if (v is IList list)
			{
				list.Clear();
				foreach (var e in items)
					list.Add(e);
			}
			else if (v is IDictionary map)
			{
				map.Clear();
				foreach (dynamic e in items)
					map.Add(e.Key, e.Value);
			}
		}
	}

	/// <summary>Registers the scenes, loads one and plays its first frame.</summary>
	protected void Start(string scene) => Host.Start(scene);

	/// <summary>Runs the host's commands, one a line.</summary>
	protected void Play(string commands)
	{
		foreach (var line in commands.Split('\n'))
			Host.Command(line);
	}

	protected static IEnumerable<string> Lines => Engine.Lines.Select(l => l.Substring(8));
	protected static bool Saw(string line) => Lines.Contains(line);
	protected static int Count(string line) => Lines.Count(l => l == line);
}
