// Stand-in for Unity's event system with a 2D physics raycaster: each frame, the pointer (Input's button 0) is cast at
// the topmost collider under it on the layers of the main camera's Physics2DRaycaster, and the handlers on that object
// or its parents get IPointerDown, IBeginDrag, IDrag, IEndDrag and IPointerClick as Unity sends them.
// UI elements are clicked by name through the host (ExecuteEvents.Click).
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 pressPosition, delta;
		public GameObject pointerPress, pointerDrag;
		public bool dragging, eligibleForClick;
	}

	public class Physics2DRaycaster : Behaviour
	{
		public LayerMask eventMask = -1;
	}

	public static class ExecuteEvents
	{
		static bool Handles<T>(GameObject go) => go != null && go.components.Any(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled));

		public static GameObject GetEventHandler<T>(GameObject go) where T : IEventSystemHandler
		{
			for (var t = go?.transform; t != null; t = t.parent)
				if (Handles<T>(t.gameObject))
					return t.gameObject;
			return null;
		}

		public static bool Execute<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> send) where T : IEventSystemHandler
		{
			if (!Handles<T>(go))
				return false;
			foreach (var c in go.components.ToList())
				if (c is T h && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
					try
					{
						send(h, data);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
			return true;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> send) where T : IEventSystemHandler
		{
			var target = GetEventHandler<T>(go);
			Execute(target, data, send);
			return target;
		}

		/// <summary>The host's click on a UI element: a click on the object named, if active, not scaled to nothing, and
		/// its canvas's GraphicRaycaster (the nearest above it, if any) is enabled.</summary>
		public static bool Click(string name)
		{
			var go = Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy && Handles<IPointerClickHandler>(g)
				&& g.GetComponentInParent<UI.GraphicRaycaster>()?.enabled != false
				&& g.transform.lossyScale.x != 0 && g.transform.lossyScale.y != 0);
			return go != null && Execute<IPointerClickHandler>(go, new PointerEventData(), (h, d) => h.OnPointerClick(d));
		}
	}

	public class EventSystem
	{
		static PointerEventData data;
		static Vector2 last;
		public const int pixelDragThreshold = 10;

		internal static void Reset() => data = null;

		/// <summary>The topmost collider under a screen point on the main camera's raycaster layers.</summary>
		public static GameObject RaycastTop(Vector2 screen)
		{
			var cam = Camera.main;
			var caster = cam == null ? null : cam.GetComponent<Physics2DRaycaster>();
			if (caster == null || !caster.enabled)
				return null;
			var w = cam.ScreenToWorldPoint(screen);
			int mask = caster.eventMask;
			return Physics2D.Live().Where(c => (mask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(w))
				.OrderByDescending(c => c.GetComponent<Renderer>()?.sortingOrder ?? c.GetComponentInParent<Renderer>()?.sortingOrder ?? 0)
				.ThenBy(c => c.transform.position.z)
				.Select(c => c.gameObject).FirstOrDefault();
		}

		internal static void Process()
		{
			Vector2 pos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				var over = RaycastTop(pos);
				data = new PointerEventData { pressPosition = pos, eligibleForClick = true };
				data.pointerPress = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(over, data, (h, d) => h.OnPointerDown(d))
					?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
				data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
				last = pos;
			}
			if (data == null)
				return;
			data.delta = pos - last;
			last = pos;
			if (data.pointerDrag != null && !data.dragging && (pos - data.pressPosition).magnitude >= pixelDragThreshold)
			{
				ExecuteEvents.Execute<IBeginDragHandler>(data.pointerDrag, data, (h, d) => h.OnBeginDrag(d));
				data.dragging = true;
			}
			if (data.dragging && data.delta != Vector2.zero)
			{
				if (data.pointerPress != data.pointerDrag)
				{
					data.eligibleForClick = false;
					data.pointerPress = null;
				}
				ExecuteEvents.Execute<IDragHandler>(data.pointerDrag, data, (h, d) => h.OnDrag(d));
			}
			if (Input.GetMouseButtonUp(0))
			{
				var over = RaycastTop(pos);
				var clicked = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
				if (data.pointerPress != null && data.pointerPress == clicked && data.eligibleForClick)
					ExecuteEvents.Execute<IPointerClickHandler>(data.pointerPress, data, (h, d) => h.OnPointerClick(d));
				if (data.pointerDrag != null && data.dragging)
					ExecuteEvents.Execute<IEndDragHandler>(data.pointerDrag, data, (h, d) => h.OnEndDrag(d));
				data = null;
			}
		}
	}
}
