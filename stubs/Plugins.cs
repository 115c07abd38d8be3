// Plain stand-ins for outside code that the scripts name: the lightning effect (a renderer), the store's rating dialog,
// the touch package's types that Finger.cs needs, and the Firebase namespaces (nothing of them is called).
namespace DigitalRuby.LightningBolt
{
	using UnityEngine;

	/// <summary>The lightning effect: draws nothing, prints where it strikes.</summary>
	public class LightningBoltScript : MonoBehaviour
	{
		public static LightningBoltScript Instance;

		void Awake()
		{
			Instance = this;
		}

		public void LightStart(Vector3 position) => Engine.Print($"lightning {position.x:0.0},{position.y:0.0}");
	}
}

namespace RateMePlugin
{
	using UnityEngine;

	/// <summary>The store's rating dialog: prints that it opens.</summary>
	public class RateMeModule
	{
		static RateMeModule instance;
		public static RateMeModule Instance => instance ?? (instance = new RateMeModule());
		public void ShowDialogue(bool force) => Engine.Print("rate dialog");
	}
}

namespace Firebase.Database { internal static class Namespace { } }
namespace Firebase.Unity.Editor { internal static class Namespace { } }
namespace Firebase.Analytics { internal static class Namespace { } }

/// <summary>The touch package's per-finger data (nothing of it is read).</summary>
public class BaseFinger { }

/// <summary>The touch package's gesture names.</summary>
public class EasyTouch
{
	public enum GestureType { }
	public enum SwipeDirection { }
}

namespace UnityEngine.SocialPlatforms { internal static class Namespace { } }
