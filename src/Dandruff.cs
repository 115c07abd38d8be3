/*
 * Drives a lens instrument. A press while bacteria are present and the lens is enabled moves it to
 * a zoomed treatment position and blocks the other instruments. Bacteria it touches are started,
 * and each removal counts down BaktCount. When the count reaches zero, the lens returns to its
 * start after a one-second delay and the other instruments are released. The static Instance
 * points to the most recently awakened lens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Dandruff : MonoBehaviour, IPointerDownHandler
{
    public SpriteRenderer DisabledCover, MouthBack;
    public Vector2 CamerasOffset;
    public SpriteRenderer IdleLens;
    public SpriteRenderer[] Drawers;
    public SpriteRenderer Shadow;
    public float MovingScale = 1.219005f, MovingRotation;
    public bool isZommed;
    public Vector3 TreatPosition;
    public InstrumentState State;
    public int BaktCount = 8;
    public static Dandruff Instance;
    private Vector3 startPosition;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
        // Stored so that SetStartPosition can tween back to the original local position.
        startPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void RemoveBact()
    {
        // The return only happens on the call that brings the count to exactly zero, and only
        // while the lens is zoomed. The one-second delay lets the last removal finish before the
        // tween back begins.
        if (--BaktCount == 0 && isZommed)
        {
            isZommed = false;
            DOVirtual.DelayedCall(1, () => {
                State.State = InstrumentsStates.Disabled;
                SetStartPosition();
                AllowInstruments();
            });
        }
    }
    public void Cover()
    {
        DisabledCover.gameObject.SetActive(true);
    }
    public void Deactivate()
    {
        gameObject.layer = 0;
        DisabledCover.gameObject.SetActive(true);
    }
    public void Activate()
    {
        // Layer 21 makes the lens an active target, while Deactivate puts it back on the default
        // layer 0 and shows the cover.
        gameObject.layer = 21;
        DisabledCover.gameObject.SetActive(false);
    }
    int bacteriaCount;
    bool hadVoice;
    public void OnPointerDown(PointerEventData eventData)
    {
        // TryGetValue leaves bacteriaCount at 0 when no bacteria entry exists, so the lens will not
        // zoom.
        SpawnManager.Instance.SpawnedDesease.TryGetValue(Disease.Bacteries, out bacteriaCount);
        // Zooming needs three things at once: the lens is not already zoomed, its state is not
        // Disabled, and at least one bacterium is counted.
        if (!isZommed && State.State != InstrumentsStates.Disabled && bacteriaCount != 0)
        {
            isZommed = true;
            SetTreatPosition();
            Shadow.enabled = false;
            BlockInstruments();
            // The "hp-24" voice plays only on the first zoom for this instance, after any other
            // sounds are released.
            if (!hadVoice)
            {
                hadVoice = true;
                AudioController.ReleaseSounds();
                AudioController.PlaySound("hp-24");
            }
        }
        else
        {
            // When the press cannot zoom, "hp-11" plays only if SalivaTube.CanTreat is false and
            // "hp-11" is not already playing.
            if(!SalivaTube.CanTreat)
            if (!AudioController.IsSoundPlaying("hp-11"))
                AudioController.PlaySound("hp-11");
        }
    }
    public void AllowInstruments()
    {
        for (int i = 0; i < DentistsCabinet.Instance.Instruments.Length; i++)
        {
            // Index 5 is skipped, so that instrument keeps its state both here and in
            // BlockInstruments.
            if (i == 5) continue;
            DentistsCabinet.Instance.Instruments[i].State = InstrumentsStates.AtStart;
        }
    }
    public void BlockInstruments()
    {
        for (int i = 0; i < DentistsCabinet.Instance.Instruments.Length; i++)
        {
            if (i == 5) continue;
            DentistsCabinet.Instance.Instruments[i].State = InstrumentsStates.Disabled;
        }
    }
    public void SetStartPosition()
    {
        transform.DOScale(0.2929164f, 0.5f);
        MouthBack.enabled = false;
        GetComponent<SpriteRenderer>().sortingLayerName = "Instruments";
        // The shadow and cover come back only once the move has finished, 0.5 seconds after it
        // starts.
        transform.DOLocalMove(startPosition, 0.5f).OnComplete(()=> {
            Shadow.enabled = true;
            DisabledCover.gameObject.SetActive(true);
        });
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bakteria")
        {
            other.GetComponent<Bacterium>().Begin();
        }
    }
    public void SetTreatPosition()
    {
        MouthBack.enabled = true;
        GetComponent<SpriteRenderer>().sortingLayerName = "God";
        // iPad aspect uses a fixed scale of 1.79869, while other aspects use MovingScale.
        if (CameraAspectBehaviour.Aspect == Aspects.iPad)
            transform.DOScale(1.79869f, 0.5f);
        else
            transform.DOScale(MovingScale, 0.5f);
        transform.DOLocalMove(TreatPosition, 0.5f).OnUpdate(()=> {
        });
    }
}
