/*
 * Lets an implant sprite be dragged under the pointer, shown at full size with its shadow child
 * hidden during the drag. On release it shrinks back to 0.65 scale and tweens to its parent's
 * position over 1 s, with OnRoad true until it arrives.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;


public class ImplantMovable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool OnRoad;

    private GameObject shadow;

    private Vector3 screenPoint;
    private Vector3 offset;

    private Vector3 cursorPoint;
    private Vector3 cursorPosition;
    private Quaternion startRotation;

    private string collName;

    void Awake()
    {
        shadow = transform.GetChild(0).gameObject;
        startRotation = transform.rotation;

        // The ×0.65 here and in OnEndDrag pairs with the ÷0.65 in OnBeginDrag, for example 1 →
        // 0.65 → 1 → 0.65, so each begin must be matched by an end.
        transform.localScale *= 0.65f;
    }

    public void ResetRotation()
    {
        transform.rotation = startRotation;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        shadow.SetActive(false);
        transform.localScale /= 0.65f;

        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    public void OnDrag(PointerEventData eventData)
    {
        cursorPoint.Set(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnRoad = true;
        transform.localScale *= 0.65f;
        transform.DOMove(transform.parent.position,1.0f).OnComplete(() =>
        {
            shadow.SetActive(true);
            OnRoad = false;
        });
    }
}
