/*
 * Lets the player drag an object with the pointer and then springs it back to where it started.
 * OnBeginDrag records the grab offset, hides the shadow and sets the object to StartScale. OnDrag
 * follows the cursor. OnEndDrag tweens the object home and blocks new drags through canMove until
 * the tween finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class MovableObject : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public Vector3 StartScale;
	[HideInInspector]
	public bool OnRoad;
	/// <summary>
	/// Static, so the opening sound plays on the first drag of any instance and never again while
	/// the class stays loaded.
	/// </summary>
	private static bool soundPlayed;

	private bool canMove;
	
	private GameObject shadow;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 cursorPoint;
	private Vector3 cursorPosition;
	private Quaternion startRotation;
	private Quaternion startParentRotation;

	public Vector3 startPosition;

	private void Awake()
	{
		canMove = true;
		OnRoad = true;
		shadow = transform.GetChild(0).gameObject;
		startPosition = transform.localPosition;
		startRotation = transform.rotation;
	}

	public void ResetRotation()
	{
		transform.rotation = startRotation;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!canMove)
		{
			return;
		}

		if (!soundPlayed)
		{
			soundPlayed = true;
			AudioController.ReleaseSounds();
			AudioController.PlaySound("hp-15");
		}
		transform.localScale = StartScale;
		OnRoad = false;
		shadow.SetActive(false);
		screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		// The offset keeps the grabbed point under the cursor instead of snapping the pivot to it,
		// and reusing screenPoint.z keeps the object at its original camera depth.
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!canMove)
		{
			return;
		}
		cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
		transform.position = cursorPosition;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!canMove)
		{
			return;
		}
		// canMove stays false during the 1 second return tween, so drags that start mid-flight are
		// ignored until OnComplete sets it back.
		canMove = false;
		OnRoad = true;
		transform.DOLocalMove(startPosition, 1f).OnComplete(() =>
		{
			shadow.SetActive(true);
			canMove = true;
		});
		// localScale equals StartScale here after OnBeginDrag, so a StartScale of (1,1,1) shrinks
		// to (0.4,0.4,0.4).
		transform.DOScale(0.4f * transform.localScale, 1f);
	}

	private void OnMovingEnd()
	{
		shadow.SetActive(true);
		canMove = true;
	}
}
