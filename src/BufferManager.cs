using System.Collections.Generic;

/// <summary>
/// Values handed from one scene to the next. Each value is kept as it was stored, so a reader
/// casts it back to the stored type; a value never stored reads as null.
/// </summary>
public static class BufferManager
{
	public enum Vars
	{
		Animal,
		Cabitet,
		Deseases,
		BracketsType
	}

	private static Dictionary<Vars, object> vars = new Dictionary<Vars, object>();

	public static void SetVar(Vars key, object value)
	{
		vars[key] = value;
	}

	public static object GetVar(Vars key)
	{
		object value;
		vars.TryGetValue(key, out value);

		return value;
	}
}
