// Helpers for the scene setups: objects, sprites, colliders, UI elements and animator clips, built in code with only
// what the scripts look up.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
	/// <summary>An object at a local position under a parent (or at the root).</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, int layer = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		go.layer = layer;
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
	{
		var c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}

	/// <summary>A blank sprite of the given size in world units on the object.</summary>
	public static SpriteRenderer Sprite(GameObject go, float w = 1, float h = 1, int order = 0, string layer = "Default")
	{
		var r = go.GetComponent<SpriteRenderer>() ?? go.AddComponent<SpriteRenderer>();
		r.sprite = UnityEngine.Sprite.Blank(go.name, w, h);
		r.sortingOrder = order;
		r.sortingLayerName = layer;
		return r;
	}

	public static BoxCollider2D Box(GameObject go, float w = 1, float h = 1, bool trigger = false)
	{
		var c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>The main camera, orthographic, with the pointer raycaster leaving layer 0 out.</summary>
	public static Camera Camera(float size = 5, float x = 0, float y = 0)
	{
		var go = Obj("Main Camera", null, x, y, "MainCamera");
		go.transform.position = new Vector3(x, y, -10);
		var cam = go.AddComponent<Camera>();
		cam.orthographicSize = size;
		go.AddComponent<Physics2DRaycaster>().eventMask = ~1;
		return cam;
	}

	/// <summary>A UI object (with a RectTransform).</summary>
	public static GameObject UI(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A UI button whose onClick calls the action, as the scene asset's persistent listener would.</summary>
	public static Button Button(string name, Transform parent, UnityAction onClick = null)
	{
		var go = UI(name, parent);
		go.AddComponent<Image>();
		var b = go.AddComponent<Button>();
		if (onClick != null)
			b.onClick.AddListener(onClick);
		return b;
	}

	public static Text Text(string name, Transform parent)
	{
		return UI(name, parent).AddComponent<Text>();
	}

	/// <summary>A clip for an animator parameter: its length and its events, each "Function@time".</summary>
	public static AnimationClip Clip(Animator animator, string parameter, float length, params string[] events)
	{
		var clip = new AnimationClip(parameter, length, Array.ConvertAll(events, e =>
		{
			var parts = e.Split('@');
			return new AnimationEvent(parts[0], parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : length);
		}));
		animator.AddClip(parameter, clip);
		return clip;
	}
}
