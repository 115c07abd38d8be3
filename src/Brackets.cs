/*
 * Lets a bracket piece be dragged from its tray spot with the pointer and tweens it back there.
 * Drag start raises every drawer's sorting order by 10, enlarges and tilts the piece and records
 * the grab offset. OnDrag then moves the piece under the pointer unless it is on the mouth or
 * treating. A disabled piece follows only for a limited time or until release, and then Back()
 * tweens it home and restores the orders. Touching a BracketsZone trigger hands the piece's Type
 * to that zone.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Brackets : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public BracketsType Type;

    public InstrumentState StateController;

    public SpriteRenderer[] Drawers;

    public SpriteRenderer Shadow;
    public SpriteRenderer Shadow2;

    [HideInInspector]
    public Transform TreatedTooth;

    public float MovingScale;
    public float MovingRotation;
    public float StartScale;
    public float StartRotation;

    public bool IsInUpPlayZone;
    private Vector3 screenPoint;
    private Vector3 offset;

    private Vector3 cursorPoint;

    private Vector3 cursorPosition;

    [HideInInspector]
    public Vector3 startPosition;

    private Vector3 temp;

    [HideInInspector]
    public Vector2 startPointerPos;
    [HideInInspector]
    public Vector2 currentPointerPos;

    /// <summary>
    /// Counted up each frame by Update and cleared at drag start; it stops growing once
    /// haveToReturn is set.
    /// </summary>
    private float dragTime;

    private float dragDistance;
    private bool haveToReturn;
    /// <summary>
    /// True while Back() is moving the piece, so OnEndDrag does not start a second return.
    /// </summary>
    private bool onRoad;
    private bool isClamped;

    public enum Direction { Up, Down, None }
    private Direction direction = Direction.None;
    public float dragMultiplier = 0.05f;
    public bool DetectDirections = true;

    private float dragDirectionDistance;

    private Vector3 firstTouchPosition;
    private Vector3 lastTouchPosition;

    private void Awake()
    {
        startPosition = transform.localPosition;
        // For a 1080-pixel-high screen and the default 0.05, this gives 54 pixels.
        dragDistance = Screen.height * dragMultiplier;
        // Taken from the transform's x scale, overriding any inspector value, so Back() shrinks
        // the piece to its scene size.
        StartScale = transform.localScale.x;
    }

    private void Update()
    {
        if(!haveToReturn)
            dragTime += Time.deltaTime;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        DentistsCabinet.Instance.ResetCountdown();
        for (int i = 0; i < Drawers.Length; i++)
        {
            Drawers[i].sortingOrder += 10;
        }
        // Reset before the Disabled check, so a disabled piece also follows the pointer for 0.7 s
        // from this drag's start.
        haveToReturn = false;

        dragTime = 0f;

        if (StateController.State != InstrumentsStates.Disabled)
            StateController.State = InstrumentsStates.Moving;
        else return;

        Shadow.enabled = false;
        Shadow2.enabled = false;

        // On the iPad aspect a fixed 2.7 scale replaces MovingScale.
        if (CameraAspectBehaviour.Aspect == Aspects.iPad)
            transform.localScale = 2.7f * Vector3.one;
        else
            transform.localScale = MovingScale * Vector3.one;
        transform.localRotation = Quaternion.Euler(0f, 0f, MovingRotation);
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);

        // Reusing the piece's screen depth puts the pointer's world point in the piece's plane,
        // and the offset keeps the grab point under the cursor so the piece does not jump to
        // centre on it.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (StateController.State != InstrumentsStates.OnMouth
            && StateController.State != InstrumentsStates.Treating)
        {
            if (StateController.State == InstrumentsStates.Disabled)
            {
                if (haveToReturn)
                    return;
                if (dragTime > 0.7f)
                {
                    haveToReturn = true;
                    Back();
                }
            }
            {
                // Runs for movable pieces and for disabled ones not yet returning.
                cursorPoint.Set(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

                cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
                transform.position = cursorPosition;
            }

        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (StateController.State == InstrumentsStates.Disabled)
        {
            // A disabled piece let go before its 0.7 s is sent back too, which lowers its order.
            if (!haveToReturn)
            {
                haveToReturn = true;
                Back();
            }
            return;
        }
        if (haveToReturn)
            return;
        // A treating piece has its running transform tweens stopped before it is sent home.
        if (StateController.State == InstrumentsStates.Treating)
            transform.DOKill();
        // A piece on the mouth stays there; any other returns to AtStart and, unless it is already
        // returning, tweens home.
        if (StateController.State != InstrumentsStates.OnMouth)
        {
            StateController.State = InstrumentsStates.AtStart;
            if (!onRoad)
                Back();
        }

    }

    public void Back()
    {
        // onRoad stays true until the move tween completes; scale and rotation tweens run
        // alongside it for the same 1 s. The collider stays off meanwhile, so the piece cannot be
        // grabbed mid-return.
        onRoad = true;
        GetComponent<Collider2D>().enabled = false;

        transform.DOLocalMove(startPosition, 1f).OnComplete(() =>
            {
                Shadow.enabled = true;
                Shadow2.enabled = true;
                for (int i = 0; i < Drawers.Length; i++)
                {
                    // Undoes the +10 from OnBeginDrag, but only once the move tween completes.
                    Drawers[i].sortingOrder -= 10;
                }
                onRoad = false;
                GetComponent<Collider2D>().enabled = true;
            });

        transform.DOScale(StartScale * Vector3.one, 1f);
        transform.DORotate(new Vector3(0, 0, StartRotation), 1f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // This has no state check, so any piece carried over a zone applies its type at once.
        if (other.tag == "BracketsZone")
        {
            other.GetComponent<BracketsZone>().SetBrackets(Type);
        }
    }
}
