// Stand-in for Unity's camera, sprites, particles and sound. Nothing is drawn: these keep the state the scripts set and
// read (sizes, colours, sorting, bounds, particle lifetimes). The speaker is a device: a sound that starts or stops
// prints one line (`play NAME`, `stop NAME`).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		static Camera cached;
		static int cachedFrame = -1;

		public static Camera main
		{
			get
			{
				if (cachedFrame != Engine.frame || !cached || !cached.isActiveAndEnabled || cached.tag != "MainCamera")
				{
					cached = Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
						.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
					cachedFrame = Engine.frame;
				}
				return cached;
			}
		}

		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public float aspect => pixelRect.width / pixelRect.height;

		/// <summary>
		/// Both conversions treat the camera as orthographic and unrotated, using only its
		/// position, size and viewport. Unity's also handle perspective projection and camera
		/// rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var r = pixelRect;
			var p = transform.position;
			float x = ((s.x - r.x) / r.width * 2 - 1) * orthographicSize * aspect;
			float y = ((s.y - r.y) / r.height * 2 - 1) * orthographicSize;
			return new Vector3(p.x + x, p.y + y, p.z + s.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var r = pixelRect;
			var p = transform.position;
			float x = ((w.x - p.x) / (orthographicSize * aspect) + 1) / 2 * r.width + r.x;
			float y = ((w.y - p.y) / orthographicSize + 1) / 2 * r.height + r.y;
			return new Vector3(x, y, w.z - p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;

		/// <summary>
		/// The size ignores the transform's rotation, so a turned sprite keeps its unturned box.
		/// Unity's renderer bounds enclose the rotated sprite.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				if (sprite == null)
					return new Bounds(transform.position, Vector3.zero);
				var s = transform.lossyScale;
				var size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * Mathf.Abs(s.x), sprite.rect.height / sprite.pixelsPerUnit * Mathf.Abs(s.y), 0);
				var centre = transform.TransformPoint(new Vector3((0.5f - sprite.pivot01.x) * sprite.rect.width, (0.5f - sprite.pivot01.y) * sprite.rect.height) / sprite.pixelsPerUnit);
				return new Bounds(centre, size);
			}
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		internal Vector2 pivot01;
		public Bounds bounds => new Bounds(new Vector3((0.5f - pivot01.x) * rect.width, (0.5f - pivot01.y) * rect.height) / pixelsPerUnit,
			new Vector3(rect.width, rect.height) / pixelsPerUnit);

		public static Sprite Create(Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite { rect = rect, pivot01 = pivot, pixelsPerUnit = pixelsPerUnit };

		/// <summary>Blank art: a 100 pixel square at 100 pixels a unit, pivot in the middle.</summary>
		public static Sprite Blank(string name, float width = 1, float height = 1)
		{
			var s = Create(new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		float duration = 5f, lifetime = 1f, rate = 10f;
		bool loop = true, emit = true, playing;
		float startedAt, stoppedAt = float.NegativeInfinity;

		public struct MinMaxCurve
		{
			public float constantMax;
			public MinMaxCurve(float c) { constantMax = c; }
			public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration { get => ps.duration; set => ps.duration = value; }
			public bool loop { get => ps.loop; set => ps.loop = value; }
		}

		/// <summary>
		/// The enabled flag and rate are stored, but nothing in this stub reads them, so isPlaying
		/// and IsAlive do not change with them. In Unity, disabled emission spawns no new
		/// particles.
		/// </summary>
		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.emit; set => ps.emit = value; }
			public MinMaxCurve rate { get => ps.rate; set => ps.rate = value.constantMax; }
		}

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);

		public bool isPlaying => playing && (loop || Time.time - startedAt < duration + lifetime);

		public void Play(bool withChildren = true)
		{
			if (!playing)
				startedAt = Time.time;
			playing = true;
			if (withChildren)
				foreach (var c in Children())
					c.Play(false);
		}

		public void Stop(bool withChildren = true)
		{
			if (playing)
				stoppedAt = Time.time;
			playing = false;
			if (withChildren)
				foreach (var c in Children())
					c.Stop(false);
		}

		/// <summary>Alive while it emits, and for a particle's lifetime after its last emission.</summary>
		public bool IsAlive(bool withChildren = true)
		{
			bool alive = gameObject.activeInHierarchy && (isPlaying || Time.time - stoppedAt < lifetime);
			return alive || withChildren && Children().Any(c => c.IsAlive(false));
		}

		System.Collections.Generic.IEnumerable<ParticleSystem> Children() =>
			GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);

		internal override void ActiveChanged(bool on)
		{
			if (on && playOnAwake)
			{
				playing = false;
				Play(false);
			}
			else if (!on)
			{
				playing = false;
				stoppedAt = float.NegativeInfinity;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startedAt;
		bool playing;

		bool audible => volume > 0 && enabled && gameObject.activeInHierarchy;
		public bool isPlaying => playing && (loop || Time.unscaledTime - startedAt < (clip == null ? 0 : clip.length) - 1e-4f);

		/// <summary>
		/// A disabled or inactive source still becomes playing here, only without printing. Unity
		/// does not play a disabled source.
		/// </summary>
		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			startedAt = Time.unscaledTime;
			if (audible)
				Engine.Print("play " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying && audible)
				Engine.Print("stop " + clip.name);
			playing = false;
		}

		internal override void ActiveChanged(bool on)
		{
			if (!on)
				playing = false;
		}
	}
}
