// The scene setup: the objects, components and fields that the scene's scripts look up.
using UnityEngine;

public static class DentistsCabinetScene
{
	public static void Build()
	{
	}
}
