/*
 * Water instrument. It toggles availability through its layer and cover, turns the rinse head and
 * stream on under black light, and shuts everything off in ReleaseSound. It also remembers and
 * restores the napkin parent's transform.
 */
using DG.Tweening;
using UnityEngine;

public class Water : BaseInstrument
{
	public ParticleSystem WaterStream;
	public WaterHead Head;

	private Vector3 startScaleNapkin;
	private Vector3 startPositionNapkin;

	/// <summary>
	/// Unlike Deactivate, this only shows the cover and leaves the layer, and so interactivity,
	/// unchanged.
	/// </summary>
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
	    // Layer 10 makes the instrument usable again; Deactivate uses layer 0 to take it out of
	    // use.
	    gameObject.layer = 10;
	    DisabledCover.gameObject.SetActive(false);
    }

    public override void BlackLightShow()
    {
	    Head.GetComponent<BoxCollider2D>().enabled = true;
		Head.CanTreat = true;
		WaterStream.Play();
	}

    public override void ReleaseSound()
    {
        // Resetting soundStarted lets the head start the rinse loop again on its next contact.
        Head.soundStarted = false;
        if (AudioController.IsSoundPlaying("Ополаскиваем полость рта"))
        {
            AudioController.StopSound("Ополаскиваем полость рта");
        }
        Head.GetComponent<BoxCollider2D>().enabled = false;
        Head.CanTreat = false;
        Head.isTreating = false;
        Head.Indicator.enabled = false;
        Head.Indicator2.enabled = false;
		WaterStream.Stop();
    }

    public void SetNapkinFields()
    {
		startScaleNapkin = transform.parent.localScale;
		startPositionNapkin = transform.parent.position;
	}

    public void SetStartNapkinsPosition()
    {
	    transform.parent.localScale = startScaleNapkin;
	    // Restores the scale, snaps the parent's local y to the glass height, then tweens it over
	    // 2 seconds to the water's aligned position.
	    transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, DentistsCabinet.Instance.Glass.localPosition.y, transform.parent.localPosition.z);
	    transform.parent.DOMove(DentistsCabinet.Instance.Water.GetComponent<GR_Alignment>().GetAlignedPosition(), 2f);
    }
}
