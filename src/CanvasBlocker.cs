/*
 * Broadcasts through static events, so every subscriber hears every instance. Enabling sends lock
 * true, disabling sends false, and each pointer click on this object raises OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasBlocker : MonoBehaviour, IPointerClickHandler {

	public delegate void Callback(bool locked);
	public delegate void ActionCallback();

	public static event Callback OnCanvasLocked;
	public static event ActionCallback OnClick;

	// Use this for initialization
	void OnEnable () {
		if (OnCanvasLocked != null)
			OnCanvasLocked (true);
	}

	void OnDisable () {
		if (OnCanvasLocked != null)
			OnCanvasLocked (false);
	}

	void Action()
	{
		if (OnClick != null)
			OnClick ();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Action();
	}
}
