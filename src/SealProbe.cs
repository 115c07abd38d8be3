/*
 * Drives the seal probe's pulsing indicator and its answer to BlackLightShow. With paste on the
 * head it plays the seal particles; otherwise it plays a voice cue and flashes SealMaterial so
 * paste is loaded first. Pressing O also starts the pulse.
 */
using UnityEngine;
using DG.Tweening;

public class SealProbe : BaseInstrument
{
	public SealProbeHead Head;
	public GameObject Indicator;
	public float IndicatorScale;
	public static SealProbe Instance;
	private Vector3 startIndicatorScale;
	private Tween IndicatorTween;

	private void Start()
	{
		SealProbe.Instance = this;
		this.startIndicatorScale = this.Indicator.transform.localScale;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.O))
		{
			this.Indicate();
		}
	}

	public override void BlackLightShow()
	{
		if (this.Head.HaveMaterial)
		{
			SpawnManager.Instance.PlaySealParticles();
		}
		else
		{
			AudioController.ReleaseSounds();
			AudioController.PlaySound("hp-40");
			SealMaterial.Instance.IndicateSeal();
		}
		// The probe's own pulse stops in either case.
		this.StopIndicate();
	}

	public void Indicate()
	{
		// A pulse still running is stopped first, so its stretched scale is not taken as the rest
		// size.
		this.StopIndicate();
		this.startIndicatorScale = this.Indicator.transform.localScale;
		this.Indicator.GetComponent<SpriteRenderer>().enabled = true;
		// Only the X scale stretches, by IndicatorScale, for five 0.5 s loops (2.5 s), after which
		// the indicator is hidden and its rest scale restored.
		this.Indicator.transform.DOScaleX(this.Indicator.transform.localScale.x * this.IndicatorScale, 0.5f).SetLoops(5).OnComplete(delegate
		{
			this.Indicator.GetComponent<SpriteRenderer>().enabled = false;
			this.Indicator.transform.localScale = this.startIndicatorScale;
		});
	}

	public void StopIndicate()
	{
		this.Indicator.transform.DOKill(false);
		this.Indicator.GetComponent<SpriteRenderer>().enabled = false;
		this.Indicator.transform.localScale = this.startIndicatorScale;
	}
}
