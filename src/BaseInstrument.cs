/*
 * Lets a tool sprite be dragged with the pointer, with its behaviour chosen by the state held in
 * StateController and by its tag and name. OnBeginDrag raises the sprites above other drawing,
 * sets Moving, plays a sound, rescales and rotates the tool and records the pointer offset. OnDrag
 * then moves the tool with the pointer and tilts it up or down on vertical swipes; for Nippers
 * that are Treating, it instead steps the tool and TreatedTooth. OnEndDrag resets the tool to
 * AtStart and calls Back, which tweens it home and restores layers, colliders and, for a Syringe,
 * the other instruments. onRoad blocks all three drag handlers while that return is running.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

public class BaseInstrument : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Holds the last drag event so ReseaseInstrument can replay OnEndDrag without a new pointer
    /// event.
    /// </summary>
    private PointerEventData currentEvent;

    public Light light;
    public SpriteRenderer DisabledCover;
    public InstrumentState StateController;
    public SpriteRenderer[] Drawers;
    public SpriteRenderer Shadow;
    [HideInInspector]
    public Transform TreatedTooth;

    /// <summary>
    /// The iPad and non-iPad scale and tilt values are chosen by CameraAspectBehaviour.Aspect when
    /// a drag begins.
    /// </summary>
    public float MovingScaleIPad;
    public float MovingScale;
    public float MovingRotationIPad;
    public float MovingRotation;

    /// <summary>
    /// The scale that Back tweens to over 1 s when the tool goes home.
    /// </summary>
    public float StartScale;
    private Quaternion StartRotation;

    /// <summary>
    /// Set by the last detected vertical swipe: true after Up, false after Down. The Nippers branch
    /// of OnDrag reads it to decide which way the pointer must move to pull the tooth.
    /// </summary>
    public bool IsInUpPlayZone;


    //movement
    private Vector3 screenPoint;
    /// <summary>
    /// The world-space gap between the tool and the pointer when the drag starts, so the tool keeps
    /// that gap instead of jumping its centre under the pointer.
    /// </summary>
    private Vector3 offset;

    private Vector3 cursorPoint;
    private Vector3 cursorPosition;

    [HideInInspector]
    public Vector3 startPosition;

    private Vector3 newPosition;
    [HideInInspector]
    public Vector2 startPointerPos;
    [HideInInspector]
    public Vector2 currentPointerPos;

    private float test;

    public enum Direction
    {
        Up,
        Down,
        None
    }

    /// <summary>
    /// Swipe threshold as a fraction of screen height, fixed in Awake. For example, 1080 px × 0.05
    /// = 54 px.
    /// </summary>
    public float dragMultiplier = 0.05f;
    float dragDistance;
    public bool DetectDirections = true;
    /// <summary>
    /// True from the start of Back until its move tween completes.
    /// </summary>
    public bool onRoad;
    bool isClamped;

    /// <summary>
    /// Tracks the current tilt so the rotation is applied once per change of direction, not on
    /// every drag event.
    /// </summary>
    Direction direction = Direction.None;
    float dragDirectionDistance;

    /// <summary>
    /// Anchor of the current swipe measurement. It is reset whenever a threshold is crossed, so
    /// each decision measures only the movement since the last one.
    /// </summary>
    Vector3 firstTouchPosition;
    Vector3 lastTouchPosition;
    public Vector3 RotationUP;
    public Vector3 RotationDOWN;

    public InstrumentState Toothbrush;

    public string InstrumentsSong;
    public string InstrumentsSound;

    public bool CanPlaySound;

    /// <summary>
    /// The first drag of this tool plays InstrumentsSong once; later drags play the looping
    /// InstrumentsSound, and only when CanPlaySound is set.
    /// </summary>
    bool wasPlayed = false;


    /// <summary>
    /// Captures the resting pose before any drag. Toothbrush is looked up by the GameObject name
    /// "Brush".
    /// </summary>
    void Awake()
    {
        startPosition = transform.localPosition;
        dragDistance = Screen.height * dragMultiplier;
        StartRotation = transform.rotation;
        Toothbrush = GameObject.Find("Brush").GetComponent<InstrumentState>();
    }

    void Update()
    {

    }

    public virtual void BlackLightShow()
    {

    }

    /// <summary>
    /// Releasing first stops earlier sounds so the song does not overlap them.
    /// </summary>
    public virtual void PlaySound()
    {
        AudioController.ReleaseSounds();
        AudioController.PlaySound(InstrumentsSong);
    }

    public virtual void PlayInstrumentsSound()
    {
        AudioController.ReleaseSounds();
        AudioController.PlaySoundLoop(InstrumentsSound);
    }

    public virtual void ReleaseSound()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        currentEvent = eventData;
        // A blocked tool only plays the hint sound, and only when SalivaTube cannot treat and the
        // sound is not already playing.
        if (StateController.State == InstrumentsStates.Disabled || onRoad)
        {
            if (!SalivaTube.CanTreat && !AudioController.IsSoundPlaying("hp-11"))
            {
                AudioController.PlaySound("hp-11");
            }
            return;
        }

        if (StateController.State != InstrumentsStates.OnMouth)
        {
            firstTouchPosition = Input.mousePosition;
            lastTouchPosition = Input.mousePosition;
        }

        // Picking up the Syringe disables every instrument from index 1 on. Indices 6 and 7 get
        // the Disabled state but keep their colliders enabled; Back undoes both when the syringe
        // returns.
        if (gameObject.tag == "Syringe")
        {
            for (int i = 1; i < DentistsCabinet.Instance.Instruments.Length; i++)
            {
                DentistsCabinet.Instance.Instruments[i].State = InstrumentsStates.Disabled;
                if (i == 6 || i == 7)
                {
                    continue;
                }
                DentistsCabinet.Instance.Instruments[i].GetComponent<Collider2D>().enabled = false;
            }
        }

        // A Syringe or Nippers already on the mouth keeps its pose and layers, and gets no sound
        // or rescale.
        if (StateController.State == InstrumentsStates.OnMouth && (gameObject.tag == "Syringe" || gameObject.tag == "Nippers"))
        {
            return;
        }

        foreach (SpriteRenderer drawer in Drawers)
        {
            // Moves the tool above everything while it is dragged. Back undoes this with -10, so
            // every drag that raises it must end in Back or the order keeps climbing; a tool left
            // on the mouth is not raised again.
            drawer.sortingOrder += 10;
            drawer.sortingLayerName = "God";
        }

        if (StateController.State != InstrumentsStates.Disabled)
        {
            StateController.State = InstrumentsStates.Moving;
            BlackLightShow();

            if (!wasPlayed)
            {
                wasPlayed = true;
                PlaySound();
            }
            else if (CanPlaySound)
            {
                PlayInstrumentsSound();
            }
        }
        else
        {
            return;
        }

        // The shadow is hidden for the drag; Back shows it again when the tool is home.
        Shadow.enabled = false;

        if (CameraAspectBehaviour.Aspect == Aspects.iPad)
        {
            transform.localScale = MovingScaleIPad * Vector3.one;
        }
        else
        {
            transform.localScale = MovingScale * Vector3.one;
        }
        if (StateController.State != InstrumentsStates.Disabled)
        {
            if (CameraAspectBehaviour.Aspect == Aspects.iPad)
            {
                transform.localRotation = Quaternion.Euler(0f, 0f, MovingRotationIPad);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0f, 0f, MovingRotation);
            }
        }
        // The screen depth of the tool is kept so OnDrag converts the pointer at the same depth.
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    public void OnDrag(PointerEventData eventData)
    {
        currentEvent = eventData;
        if (StateController.State == InstrumentsStates.Disabled || onRoad)
        {
            return;
        }

        if (StateController.State != InstrumentsStates.OnMouth)
        {
            lastTouchPosition = Input.mousePosition;
            // Vertical movement past dragDistance picks Up or Down by its sign. For example, with
            // dragDistance 54, an anchor at y 300 and the pointer at y 360, the 60 px gap exceeds
            // 54 and is positive, so the tool tilts to RotationUP. Horizontal movement past the
            // threshold only re-anchors.
            if (DetectDirections && StateController.State != InstrumentsStates.Treating && StateController.State != InstrumentsStates.OnMouth)
            {
                if (Mathf.Abs(lastTouchPosition.y - firstTouchPosition.y) > dragDistance)
                {
                    if (lastTouchPosition.y - firstTouchPosition.y > 0)
                    {
                        if (direction != Direction.Up)
                        {
                            direction = Direction.Up;
                            transform.localRotation = Quaternion.Euler(RotationUP.x, RotationUP.y, RotationUP.z);
                            IsInUpPlayZone = true;
                        }
                    }
                    else
                    {
                        if (direction != Direction.Down)
                        {
                            direction = Direction.Down;
                            transform.localRotation = Quaternion.Euler(RotationDOWN.x, RotationDOWN.y, RotationDOWN.z);
                            IsInUpPlayZone = false;
                        }
                    }
                    firstTouchPosition = Input.mousePosition;
                    lastTouchPosition = Input.mousePosition;
                }
                else if (Mathf.Abs(firstTouchPosition.x - lastTouchPosition.x) > dragDistance)
                {
                    firstTouchPosition = Input.mousePosition;
                    lastTouchPosition = Input.mousePosition;
                }
            }
            else if (StateController.State == InstrumentsStates.Treating)
            {
                firstTouchPosition = Input.mousePosition;
                lastTouchPosition = Input.mousePosition;
            }
        }

        if (StateController.State != InstrumentsStates.OnMouth && StateController.State != InstrumentsStates.Treating)
        {
            cursorPoint.Set(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
            transform.position = cursorPosition;
        }
        else if (StateController.State == InstrumentsStates.OnMouth && gameObject.tag == "Syringe")
        {

        }
        else if (StateController.State == InstrumentsStates.Treating && gameObject.tag == "Nippers")
        {
            currentPointerPos = Input.mousePosition;
            if (IsInUpPlayZone)
            {
                if (currentPointerPos.y < startPointerPos.y)
                {
                    startPointerPos = currentPointerPos;
                    newPosition.Set(transform.position.x, transform.position.y - 0.02f, 0f);
                    transform.position = newPosition;

                    newPosition.Set(TreatedTooth.position.x, TreatedTooth.position.y - 0.02f, 0f);
                    TreatedTooth.position = newPosition;
                }
            }
            else
            {
                if (currentPointerPos.y > startPointerPos.y)
                {
                    startPointerPos = currentPointerPos;
                    newPosition.Set(transform.position.x, transform.position.y + 0.02f, 0f);
                    transform.position = newPosition;

                    newPosition.Set(TreatedTooth.position.x, TreatedTooth.position.y + 0.02f, 0f);
                    TreatedTooth.position = newPosition;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        currentEvent = eventData;
        // Runs before the state check so the sound hook also fires for a disabled tool or one on
        // its way home.
        ReleaseSound();
        if (StateController.State == InstrumentsStates.Disabled || onRoad)
        {
            return;
        }
        if (StateController.State != InstrumentsStates.OnMouth)
        {
            // Clears the swipe state so the next drag starts from Direction.None and tilts again
            // on its first threshold crossing.
            firstTouchPosition = Vector2.zero;
            lastTouchPosition = Vector2.zero;
            direction = Direction.None;
        }

        if (StateController.State == InstrumentsStates.Treating)
        {
            // Stops any tweens running on the tool's transform before it is sent back.
            transform.DOKill();
            if (gameObject.tag == "Nippers")
            {
                transform.GetChild(2).GetComponent<NippersHead>().BackOnNapkin();
            }
        }
        // A tool left on the mouth stays where it is; any other tool is reset and returned.
        if (StateController.State != InstrumentsStates.OnMouth)
        {
            transform.rotation = StartRotation;
            StateController.State = InstrumentsStates.AtStart;
            if (!onRoad)
            {
                Back();
            }
        }
    }

    /// <summary>
    /// Ends the drag as if the user had released the tool, using the last stored event.
    /// </summary>
    public virtual void ReseaseInstrument()
    {
        OnEndDrag(currentEvent);
    }

    public void SetStartRotation()
    {
        transform.rotation = StartRotation;
    }

    /// <summary>
    /// The collider is disabled so the tool cannot be grabbed during the 0.8 s move. The 1 s scale
    /// tween runs alongside and finishes after the move.
    /// </summary>
    public void Back()
    {
        onRoad = true;

        GetComponent<Collider2D>().enabled = false;
        transform.DOLocalMove(startPosition, 0.8f).OnComplete(() =>
        {
            ReleaseSound();
            Shadow.enabled = true;
            ShowDisabledCover();
            if (gameObject.tag == "Syringe")
            {
                for (int i = 1; i < DentistsCabinet.Instance.Instruments.Length; i++)
                {
                    DentistsCabinet.Instance.Instruments[i].State = InstrumentsStates.AtStart;
                    if (i == 6 || i == 7)
                    {
                        continue;
                    }
                    DentistsCabinet.Instance.Instruments[i].GetComponent<Collider2D>().enabled = true;
                }
                // When SyringePoints reaches 0, this begins moving on to the minigame.
                // MoveCameraToNext and canAlert run at once, while ShowMinigame waits for the 2 s
                // zoom to finish.
                if (SpawnManager.Instance.SyringePoints == 0)
                {
                    AudioController.ReleaseSounds();
                    AudioController.PlaySound("hp-34");
                    transform.parent.DOMove(transform.parent.GetComponent<GR_Alignment>().StartPosition, 2.5f).SetEase(Ease.OutQuint);

                    DentistsCabinet.Instance.Napkins.Clear();
                    Camera.main.DOOrthoSize(2f, 2f).OnComplete(() =>
                    {
                        SpawnManager.Instance.ShowMinigame();
                    });

                    SpawnManager.Instance.canAlert = true;

                    SpawnManager.Instance.MoveCameraToNext();
                }
            }

            // These checks use the GameObject name, not its tag.
            if (name == "Drill")
            {
                DentistsCabinet.Instance.Drill.GetChild(0).GetComponent<Drill>().ReleaseSound();
            }

            if (name == "Light")
            {
                light.ReleaseSound();
            }

            foreach (SpriteRenderer drawer in Drawers)
            {
                drawer.sortingOrder -= 10;
                drawer.sortingLayerName = "Instruments";
            }

            // The tool becomes draggable again only after all the steps above have run.
            onRoad = false;
            GetComponent<Collider2D>().enabled = true;
            if (gameObject.tag == "Nippers")
            {
                transform.GetChild(2).GetComponent<NippersHead>().IsOnTooth = false;
                transform.GetChild(2).GetComponent<NippersHead>().BackOnNapkin();
            }
        });

        transform.DOScale(StartScale * Vector3.one, 1f);
    }

    public virtual void ShowDisabledCover()
    {

    }
}
