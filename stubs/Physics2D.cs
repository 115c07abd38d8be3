// Stand-in for Unity's 2D physics, plainly: colliders give world bounds; each fixed step, the enabled colliders of active
// objects that overlap send OnTriggerEnter2D/Stay2D/Exit2D (one of them a trigger) or OnCollisionEnter2D/Stay2D/Exit2D
// (both solid, one with a Rigidbody2D) to both objects. Bodies move by MovePosition; nothing collides physically.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
		public abstract Bounds bounds { get; }
		public virtual bool OverlapPoint(Vector2 p) => bounds.Contains(p);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		float worldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
		public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.one * worldRadius * 2);
		public override bool OverlapPoint(Vector2 p) => Vector2.Distance(p, transform.TransformPoint(offset)) <= worldRadius;
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		Vector2[] World => points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray();

		public override Bounds bounds
		{
			get
			{
				var w = World;
				float x0 = w.Min(p => p.x), x1 = w.Max(p => p.x), y0 = w.Min(p => p.y), y1 = w.Max(p => p.y);
				return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, transform.position.z), new Vector3(x1 - x0, y1 - y0, 0));
			}
		}

		public override bool OverlapPoint(Vector2 p)
		{
			var w = World;
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
				if ((w[i].y > p.y) != (w[j].y > p.y) && p.x < (w[j].x - w[i].x) * (p.y - w[i].y) / (w[j].y - w[i].y) + w[i].x)
					inside = !inside;
			return inside;
		}
	}

	public class Rigidbody2D : Component
	{
		internal Vector2? target;

		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

		/// <summary>Moves the body to the point at the next fixed step.</summary>
		public void MovePosition(Vector2 p) => target = p;

		// A deactivated body leaves the simulation and its pending move with it.
		internal override void ActiveChanged(bool on) => target = on ? target : null;

		internal void Step()
		{
			if (target.HasValue)
				position = target.Value;
			target = null;
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

		/// <summary>
		/// Only adds the pair. Unity's IgnoreCollision takes a third argument that can undo it,
		/// which this stub lacks.
		/// </summary>
		public static void IgnoreCollision(Collider2D a, Collider2D b)
		{
			ignored.Add(Key(a, b));
		}

		internal static IEnumerable<Collider2D> Live() =>
			Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);

		internal static void Reset()
		{
			touching.Clear();
			ignored.Clear();
		}

		/// <summary>
		/// Every pair except two circles counts as touching once their axis-aligned bounds meet, so
		/// a circle near a box's corner can touch it without reaching it. Unity tests the shapes
		/// themselves.
		/// </summary>
		static bool Overlap(Collider2D a, Collider2D b, Bounds x, Bounds y)
		{
			if (!x.Intersects(y))
				return false;
			if (a is CircleCollider2D && b is CircleCollider2D)
				return Vector2.Distance(x.center, y.center) <= x.extents.x + y.extents.x;
			return true;
		}

		internal static void Step()
		{
			foreach (var body in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
				body.Step();
			var live = Live().ToList();
			var bounds = live.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					var a = live[i];
					var b = live[j];
					if (a.gameObject == b.gameObject || !Overlap(a, b, bounds[i], bounds[j]))
						continue;
					var key = Key(a, b);
					if (ignored.Contains(key))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Unity reports trigger contacts only when one of the two colliders has a
					// Rigidbody2D. This stub sends OnTrigger messages for any overlapping pair
					// that includes a trigger, with or without bodies.
					if (!trigger && a.attachedRigidbody == null && b.attachedRigidbody == null)
						continue;
					now.Add(key);
				}
			foreach (var key in now)
				Notify(key, touching.Contains(key) ? "Stay" : "Enter");
			foreach (var key in touching.Where(k => !now.Contains(k)).ToList())
				if (live.Contains(key.Item1) && live.Contains(key.Item2))
					Notify(key, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Notify((Collider2D a, Collider2D b) key, string phase)
		{
			var (a, b) = key;
			if (a.isTrigger || b.isTrigger)
			{
				Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b, false);
				if (b && a)
					Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a, false);
			}
			else
			{
				Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b }, false);
				if (b && a)
					Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a }, false);
			}
		}
	}
}
