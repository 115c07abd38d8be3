/*
 * Holds the seal paste source, reached through its static Instance: each pickup by the probe head
 * shrinks it by an eighth, and IndicateSeal flashes an indicator over it.
 */
using UnityEngine;
using DG.Tweening;

public class SealMaterial : MonoBehaviour
{
	public GameObject Indicator;
	private Tween IndicatorTween;
	private Vector3 startIndicatorScale;
	public static SealMaterial Instance;

	private void Awake()
	{
		SealMaterial.Instance = this;
		this.startIndicatorScale = this.Indicator.transform.localScale;
	}

	public void DecreaseSize()
	{
		this.StopIndicateSeal();
		// Removes one eighth of the current scale, so a scale of 1 becomes 0.875 and then
		// 0.765625, and the indicator is resized to match.
		base.transform.localScale = base.transform.localScale - base.transform.localScale / 8f;
		this.Indicator.transform.localScale = base.transform.localScale;
	}

	public void IndicateSeal()
	{
		// A pulse still showing is stopped first, so its enlarged scale is not taken as the rest
		// size.
		if (this.Indicator.GetComponent<SpriteRenderer>().enabled)
		{
			this.StopIndicateSeal();
		}
		// Captured anew on each call because DecreaseSize changes the indicator's size; three 0.5
		// s loops then end by hiding the indicator and restoring this size.
		this.startIndicatorScale = this.Indicator.transform.localScale;
		this.Indicator.GetComponent<SpriteRenderer>().enabled = true;
		this.Indicator.transform.DOScale(this.Indicator.transform.localScale * 1.1f, 0.5f).SetLoops(3).OnComplete(delegate
		{
			this.Indicator.GetComponent<SpriteRenderer>().enabled = false;
			this.Indicator.transform.localScale = this.startIndicatorScale;
		});
	}

	public void StopIndicateSeal()
	{
		this.Indicator.transform.DOKill(false);
		this.Indicator.GetComponent<SpriteRenderer>().enabled = false;
		this.Indicator.transform.localScale = this.startIndicatorScale;
	}
}
