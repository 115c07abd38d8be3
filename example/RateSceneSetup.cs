// The scene setup: the objects, components and fields that the scene's scripts look up.
using UnityEngine;

public static class RateSceneSetup
{
	public static void Build()
	{
		new GameObject("RateScene").AddComponent<RateScene>();
	}
}
