// Stand-in for the Unity engine's player loop: the objects of the scene, their messages (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, invokes, Instantiate and Destroy, scene loading,
// and the line the host prints for each event. The host (the example or a test) registers scene setups and plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static TextWriter Output = Console.Out;
		public static readonly List<string> Lines = new List<string>();
		public static bool Quit;
		public static int frame { get; private set; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		internal static int suspended;
		internal static string activeScene = "", pendingScene;
		static float fixedClock;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		/// <summary>One line a player would see or hear, with the game time.</summary>
		public static void Print(string line)
		{
			string text = $"{Time.time,7:0.00} {line}";
			Lines.Add(text);
			Output?.WriteLine(text);
		}

		/// <summary>Forgets every object, routine, tween and time; the scene setups stay registered.</summary>
		public static void Reset()
		{
			roots.Clear();
			version++;
			behaviours.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			Lines.Clear();
			Quit = false;
			frame = 0;
			fixedClock = 0;
			activeScene = "";
			pendingScene = null;
			Time.Reset();
			Input.Reset();
			EventSystem.Reset();
			Animator.all.Clear();
			Physics2D.Reset();
			SceneManager.Reset();
			DG.Tweening.DOTween.Clear();
		}

		/// <summary>Plays the given game seconds, 60 frames a second of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !Quit; i++)
				Frame();
		}

		public static void Frame()
		{
			if (pendingScene != null)
				LoadPending();
			frame++;
			Time.Advance();
			fixedClock += Time.deltaTime;
			while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				// Behaviours that have not started get no fixed step, and Start runs only after
				// this loop, so an object's first FixedUpdate comes in a later frame than its
				// Start. Unity calls Start before the first FixedUpdate of that same frame.
				ForEachLive(b => b.started, "FixedUpdate");
				Physics2D.Step();
				Time.inFixedStep = false;
			}
			EventSystem.Process();
			foreach (var b in behaviours.ToList())
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			ForEachLive(b => b.started, "Update");
			Resume(c => c.waitFor is WaitForSeconds ? Time.time >= c.due - 1e-4f
				: c.waitFor is Coroutine other ? other.done
				: !(c.waitFor is WaitForEndOfFrame) && frame > c.waitFrame);
			RunInvokes();
			Animator.TickAll();
			DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
			ForEachLive(b => b.started, "LateUpdate");
			Resume(c => c.waitFor is WaitForEndOfFrame);
			Input.EndFrame();
			foreach (var d in doomed.ToList())
				if (d.due <= Time.time + 1e-4f)
				{
					doomed.Remove(d);
					DestroyNow(d.obj);
				}
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void ForEachLive(Func<MonoBehaviour, bool> when, string message)
		{
			foreach (var b in behaviours.ToList())
				if (Live(b) && when(b))
					Call(b, message);
		}

		// ---------- scenes ----------

		internal static void LoadScene(string name)
		{
			pendingScene = name;
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (var g in roots.ToList())
				if (!g.persistent)
					DestroyNow(g);
			doomed.RemoveAll(d => d.obj.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			activeScene = name;
			Print("scene " + name);
			if (!Scenes.TryGetValue(name, out var setup))
				return;
			suspended++;
			try
			{
				setup();
			}
			finally
			{
				suspended--;
			}
			foreach (var g in roots.ToList())
				if (!g.persistent)
					Walk(g.transform, true, true);
			SceneManager.Loaded();
		}

		// The scene's objects in hierarchy order, kept until the hierarchy changes.
		internal static int version;
		static int listed = -1;
		static List<GameObject> listing;

		internal static List<GameObject> SceneObjects()
		{
			if (listed != version)
			{
				listing = roots.Where(g => !g.asset).SelectMany(g => g.transform.Subtree()).Select(t => t.gameObject).ToList();
				listed = version;
			}
			return listing;
		}

		/// <summary>Makes an object a template outside the scene (a prefab): never updated nor found, only copied.</summary>
		public static T Prefab<T>(T o) where T : Object
		{
			var go = o as GameObject ?? ((Component)(object)o).gameObject;
			go.asset = true;
			version++;
			return o;
		}

		// ---------- activation and messages ----------

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (suspended == 0 && c.gameObject.activeInHierarchy)
					Activate(b);
			}
			else if (suspended == 0 && c.gameObject.activeInHierarchy)
				c.ActiveChanged(true);
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (suspended > 0 || was == now)
				return;
			Walk(go.transform, now, true);
		}

		static void Walk(Transform t, bool on, bool top)
		{
			var go = t.gameObject;
			if (!top && !go.activeSelf || on && !go.activeInHierarchy)
				return;
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour b)
				{
					if (on)
						Activate(b);
					else
						Deactivate(b);
				}
				else
					c.ActiveChanged(on);
			foreach (var child in t.children.ToList())
				Walk(child, on, false);
		}

		static void Activate(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy)
			{
				b.enabledCalled = true;
				Call(b, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour b)
		{
			StopRoutines(r => r.owner == b);
			if (b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void BehaviourEnabledChanged(MonoBehaviour b)
		{
			if (suspended > 0 || !b.awoken || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled && !b.enabledCalled)
			{
				b.enabledCalled = true;
				Call(b, "OnEnable");
			}
			else if (!b.enabled && b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m))
				return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a message by name, as Unity does.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = FindMethod(b.GetType(), name);
			if (m == null)
				return false;
			try
			{
				var args = m.GetParameters().Length == 0 ? null : new[] { arg };
				m.Invoke(b, args);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, bool onlyEnabled)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && (!onlyEnabled || b.enabled))
					Call(b, name, arg);
		}

		// ---------- coroutines and invokes ----------

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			if (e == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = e };
			c.stack.Push(e);
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					more = false;
					c.stack.Clear();
				}
				if (!more)
				{
					if (c.stack.Count > 0)
						c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
						routines.Remove(c);
					}
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitFor = y;
				c.waitFrame = frame;
				if (y is WaitForSeconds w)
					c.due = Time.time + w.seconds;
				return;
			}
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (var c in routines.ToList())
				if (!c.done && routines.Contains(c) && ready(c))
					Step(c);
		}

		internal static void StopRoutines(Func<Coroutine, bool> which)
		{
			foreach (var c in routines.Where(which).ToList())
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToList())
			{
				if (i.owner.destroyed)
				{
					invokes.Remove(i);
					continue;
				}
				if (Time.time < i.due - 1e-4f || !i.owner.gameObject.activeInHierarchy)
					continue;
				i.due += Math.Max(i.repeat, FrameTime);
				Call(i.owner, i.method);
			}
		}

		// ---------- Instantiate and Destroy ----------

		internal static void Destroy(Object o)
		{
			if (o is null || o.destroyed)
				return;
			doomed.Add((o, Time.time));
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed)
				return;
			if (o is GameObject go)
			{
				foreach (var t in go.transform.Subtree().Reverse().ToList())
					foreach (var c in t.gameObject.components.ToList())
						DestroyComponent(c);
				foreach (var t in go.transform.Subtree().ToList())
					t.gameObject.destroyed = true;
				if (go.transform.parentTransform != null)
					go.transform.parentTransform.children.Remove(go.transform);
				roots.Remove(go);
				version++;
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else
				o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.gameObject.activeInHierarchy)
					Deactivate(b);
				if (b.awoken)
					Call(b, "OnDestroy");
				StopRoutines(r => r.owner == b);
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields that Unity keeps in a scene or prefab: public, not delegates.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			// Private fields marked SerializeField are left out, and public fields of types Unity
			// cannot serialize, such as dictionaries, are kept; Unity does the opposite for both.
			if (serialized.TryGetValue(type, out var fields))
				return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => f.IsPublic && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
			return serialized[type] = list.ToArray();
		}

		internal static Object Clone(Object original)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			suspended++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
			}
			finally
			{
				suspended--;
			}
			if (copy.activeInHierarchy)
				Walk(copy.transform, true, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf)
				copy.SetActive(false);
			map[source] = copy;
			var t = (Transform)source.transform.CloneComponent();
			copy.transform.localPosition = t.localPosition;
			copy.transform.localRotation = t.localRotation;
			copy.transform.localScale = t.localScale;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var cc = c.CloneComponent();
				cc.gameObject = copy;
				cc.destroyed = false;
				copy.components.Add(cc);
				map[c] = cc;
				Added(cc);
			}
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public static class Time
	{
		public static float deltaTime => inFixedStep ? fixedDeltaTime : scaledDelta;
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Inside FixedUpdate this still gives the frame's time; Unity gives Time.fixedTime there.
		/// </summary>
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		internal static bool inFixedStep;
		static float scaledDelta;

		internal static void Advance()
		{
			unscaledDeltaTime = Engine.FrameTime;
			unscaledTime += Engine.FrameTime;
			scaledDelta = Engine.FrameTime * timeScale;
			time += scaledDelta;
		}

		internal static void Reset()
		{
			time = unscaledTime = scaledDelta = unscaledDeltaTime = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
		public static void LogError(object message) => Engine.Print("error: " + message);
		public static void LogException(Exception e) => Engine.Print("exception: " + e);
		/// <summary>
		/// Does nothing here; Unity pauses play mode in the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class Application
	{
		/// <summary>
		/// Kept but never read: every frame lasts FrameTime whatever this holds.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static string bundleIdentifier => "com.Company.ProductName";
		public static void Quit()
		{
			Engine.Print("quit");
			Engine.Quit = true;
		}
		public static void OpenURL(string url) => Engine.Print("open " + url);
		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
	}

	public static class Handheld
	{
		public static void Vibrate() => Engine.Print("vibrate");
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		/// <summary>
		/// The fullscreen argument is ignored; only the size is stored.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// The result never reaches max here, while Unity's float Range can return max itself.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		/// <summary>The file the values are kept in; the host sets it, each test its own.</summary>
		public static string FilePath
		{
			get => path;
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		// Written through to the file, so that a run ended at any point is read back; a value set again unchanged
		// (some scripts do so every frame) writes nothing.
		static void Set(string key, string value)
		{
			if (Values.TryGetValue(key, out var old) && old == value)
				return;
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		/// <summary>
		/// Every value is kept as text, so GetInt reads a key set by SetString or SetFloat whenever
		/// its text parses as an int. Unity keeps each key's type and gives the default for a key
		/// of another type.
		/// </summary>
		public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : def;
		public static float GetFloat(string key, float def = 0) =>
			Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : def;
		public static string GetString(string key, string def = "") => Values.TryGetValue(key, out var v) ? v : def;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetFloat(string key, float value) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value);
		public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
	}

	public static class Resources
	{
		/// <summary>Art and sound are not in this checkout: a blank placeholder named after the path stands in.</summary>
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(AudioClip))
				return new AudioClip { name = name };
			return null;
		}
	}

	public static class Input
	{
		static bool button, pressed, released;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// Only button 0 is ever reported as down; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && button;
		public static bool GetMouseButtonDown(int b) => b == 0 && pressed;
		public static bool GetMouseButtonUp(int b) => b == 0 && released;
		public static bool GetKeyDown(KeyCode k) => keys.Contains(k);

		/// <summary>The host moves the pointer (screen pixels) and holds or lets go of button 0.</summary>
		public static void SetPointer(Vector3 screen, bool down)
		{
			mousePosition = screen;
			if (down && !button)
				pressed = true;
			if (!down && button)
				released = true;
			button = down;
		}

		/// <summary>The host presses a key for one frame.</summary>
		public static void PressKey(KeyCode k) => keys.Add(k);

		internal static void EndFrame()
		{
			pressed = released = false;
			keys.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			button = false;
			mousePosition = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		Escape = 27, O = 111, P = 112, Y = 121,
	}

	public enum TouchPhase { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		/// <summary>Called after the loaded scene's objects have had Awake and OnEnable, before their Start.</summary>
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static void LoadScene(string name) => Engine.LoadScene(name);
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
		internal static void Loaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		internal static void Reset() => sceneLoaded = null;
	}
}
