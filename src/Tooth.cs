/*
 * Drives one tooth sprite through its normal, broken, sealed, yellow, black and hidden states.
 * Indices are encoded in strings: the tag after its sixth character selects the implant, and the
 * object name after its second character indexes the seal particle pool and the tooth lists in
 * DentistsCabinet and SpawnManager. Trigger contact with a matching Part or implant seals or
 * restores the tooth. SetWhite adds progress scaled by Time.deltaTime on each call until the
 * yellow state clears.
 */
using DG.Tweening;
using OBTAVEL_Prototype;
using UnityEngine;

public class Tooth : MonoBehaviour
{
    public GameObject PartPrefab;
    public SpriteRenderer Sealed;
    public Sprite Destroyed;
    public Color32 WhiteColor;
    public Color32 YellowColor;
    public bool IsBlack;
    public bool IsPartless;
    public bool ISBadGum;
    public bool IsDisabled;
    public bool IsYellow;

    private Sprite Normal;
    private float yellowValue;
    private float yellowValueMultiplier;
    private SpriteRenderer spriteRenderer;

    [HideInInspector]
    public Transform Part;
    public Transform Implant;
    public Transform Indicator;

    string collTag;

    Vector2 startPosition;


    private void Awake()
    {
        // A random whitening speed per tooth; at 0.5, yellow clears once the summed deltaTime
        // passes 0.3 / 0.5 = 0.6 s, about 36 calls at 60 fps.
        yellowValueMultiplier = Random.Range(0.4f, 0.7f);
        startPosition = transform.position;
    }
    private void Start()
    {
        // For example, the tag "Tooth/5" gives index 5; int.Parse throws if the suffix is not
        // numeric.
        int implantIndex = int.Parse(gameObject.tag.Substring(6));
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Caches the starting sprite so SetNormal can restore it after SetBrokenSprite.
        Normal = spriteRenderer.sprite;
        Implant = DentistsCabinet.Instance.ImplantsContainer.GetChild(implantIndex);
    }

    public void SetBrokenSprite()
    {
        IsPartless = true;
        spriteRenderer.sprite = Destroyed;
    }

    bool isIndicating;
    public void Indicate()
    {
        if (!isIndicating)
        {
            isIndicating = true;
            Indicator.GetComponent<SpriteRenderer>().enabled = true;
            var indicatorScale = Indicator.localScale;
            // Grows 8% over 0.8 s and loops twice with restart, then restores the saved scale and
            // hides; isIndicating ignores calls made while it runs.
            Indicator.DOScale(indicatorScale * 1.08f, .8f).SetLoops(2).OnComplete(() =>
            {
                isIndicating = false;
                Indicator.localScale = indicatorScale;
                Indicator.GetComponent<SpriteRenderer>().enabled = false;
            });
        }
    }

    public void SetSealed()
    {
        gameObject.layer = 25;
        Sealed.enabled = true;
    }

    public void SetNormal()
    {
        // The index is parsed from the name the same way as in OnTriggerEnter2D, and SpawnManager
        // is told about it before the camera moves on.
        int toothIndex = int.Parse(transform.name.Substring(2));
        SpawnManager.Instance.RemoveToothToZoom(toothIndex);
        SpawnManager.Instance.MoveCameraToNext();
        gameObject.layer = 11;
        Sealed.enabled = false;
        spriteRenderer.sprite = Normal;
    }

    public void SetWhite()
    {
        if (IsYellow)
        {
            // Progress builds only while IsYellow is set; once the threshold is crossed, the
            // colour and the Yellow disease entry are cleared just once.
            yellowValue += Time.deltaTime * yellowValueMultiplier;
            if (yellowValue > 0.3f)
            {
                IsYellow = false;
                spriteRenderer.color = WhiteColor;
                SpawnManager.Instance.RemoveDeseaseInList(Disease.Yellow);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Drops the first five characters of the tag, so a collider tagged "Part/4" matches only
        // the tooth tagged "Tooth/4".
        collTag = coll.tag.Substring(5);
        if (coll.gameObject.name == "Part" && gameObject.tag == "Tooth/" + collTag && !coll.GetComponent<MovableObject>().OnRoad)
        {
            coll.gameObject.SetActive(false);
            SetSealed();
            int index = int.Parse(gameObject.name.Substring(2));
            DentistsCabinet.Instance.SealParticlesPull[index].transform.position = DentistsCabinet.Instance.Tooths[index].transform.position;
            DentistsCabinet.Instance.SealParticlesPull[index].SetActive(true);
            AudioController.PlaySound("Вставляем кусочек зуба");
            // Sound release and the follow-up cue run 0.5 s later, ignoring the time scale.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                 Light.Instance.Indicate();
                 AudioController.ReleaseSounds();
                 AudioController.PlaySound("hp-37");
             }, true);
        }
        else if (!ISBadGum && !IsBlack && coll.gameObject.layer == 14 && gameObject.tag == coll.tag && !coll.GetComponent<ImplantMovable>().OnRoad)
        {
            // The implant branch needs a layer-14 collider whose tag equals this tooth's tag, a
            // tooth that is neither black nor bad-gum, and an implant whose OnRoad is false.
            AudioController.PlaySound("Вставляем кусочек зуба");
            GetComponent<SpriteRenderer>().enabled = true;
            SpawnManager.Instance.RemoveDeseaseInList(Disease.Black);
            SpawnManager.Instance.HideImplantsNapkin();
            DOVirtual.DelayedCall(0.1f, () =>
            {
                GetComponent<SpriteRenderer>().enabled = true;
            }, true);
            coll.gameObject.SetActive(false);
        }
    }

    public void SetBlack()
    {
        ISBadGum = true;
        IsBlack = true;
        // Sets a dark grey tint and enables the fourth child of the first child; both ISBadGum and
        // IsBlack are set.
        spriteRenderer.color = new Color32(63, 63, 63, 255);
        transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
    }

    public void SetYellow()
    {
        IsYellow = true;
        spriteRenderer.color = YellowColor;
    }

    public void HideAway()
    {
        spriteRenderer.sortingLayerName = "God";
        // Slides to y = -6 over 0.5 s, then disables the tooth, returns it to the startPosition
        // saved in Awake, and restores its sorting layer and tint; IsBlack is cleared but ISBadGum
        // keeps its value.
        transform.DOMoveY(-6, .5f).OnComplete(() =>
        {
            IsDisabled = true;
            IsBlack = false;
            spriteRenderer.enabled = false;
            transform.position = startPosition;
            spriteRenderer.sortingLayerName = "Default";
            spriteRenderer.color = new Color32(225, 225, 225, 255);
        });
    }
}
