/*
 * Drives the curing lamp. BlackLightShow starts its looped sound, lights the Lighter sprite and
 * enables the Treater collider; ReleaseSound turns these off again and re-enables the
 * BoxCollider2D. Indicate pulses a hint sprite, which StopIndicate and BlackLightShow cut short.
 * TempDisable and TempEnable hide and show the lamp's own sprite.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Light : BaseInstrument
{
    public SpriteRenderer Lighter;
    public GameObject Indicator;
    public PolygonCollider2D Treater;

    public float IndicatorScale;
    /// <summary>
    /// Set in Start, so the last Light to start is the one this field reaches.
    /// </summary>
    public static Light Instance;

    private Vector3 startIndicatorScale;
    private Tween IndicatorTween;

    private void Start()
    {
        Instance = this;
        startIndicatorScale = Indicator.transform.localScale;
    }

    public override void BlackLightShow()
    {
        if (!AudioController.IsSoundPlaying("Plombozaz"))
        {
            AudioController.PlaySoundLoop("Plombozaz");
        }

        Lighter.enabled = true;
        Treater.enabled = true;

        SpawnManager.Instance.PlayLightParticles();
        StopIndicate();
    }

    public override void ReleaseSound()
    {
        if (AudioController.IsSoundPlaying("Plombozaz"))
        {
            AudioController.StopSound("Plombozaz");
        }
        Lighter.enabled = false;
        Treater.enabled = false;

        base.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void Indicate()
    {
        Indicator.GetComponent<SpriteRenderer>().enabled = true;
        // Each of the 5 loops restarts from the call-time scale and grows it by IndicatorScale
        // over 0.5 s. The pulse therefore lasts 2.5 s before the sprite is hidden and its scale
        // reset.
        Indicator.transform.DOScale(Indicator.transform.localScale * IndicatorScale, 0.5f).SetLoops(5).OnComplete(()=> {
            Indicator.GetComponent<SpriteRenderer>().enabled = false;
            Indicator.transform.localScale = startIndicatorScale;
        });
    }
    public void StopIndicate()
    {
        Indicator.transform.DOKill();
        Indicator.GetComponent<SpriteRenderer>().enabled = false;
        Indicator.transform.localScale = startIndicatorScale;
    }

    public void TempDisable()
    {
        ReseaseInstrument();
        Lighter.enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;

        if (AudioController.IsSoundPlaying("Plombozaz"))
        {
            AudioController.StopSound("Plombozaz");
        }
    }
    public void TempEnable()
    {
        // Lighter stays off until BlackLightShow turns it on.
        Lighter.enabled = false;
        GetComponent<SpriteRenderer>().enabled = true;
    }

    public override void ReseaseInstrument()
    {
        base.ReseaseInstrument();
    }
}
