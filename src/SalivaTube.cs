/*
 * Gates the spray tools behind the saliva tube being seated. On the tube's first contact with a
 * collider tagged Saliva, it raises the static CanTreat flag that Spray and SprayEnabler check,
 * fixes itself at a spot chosen by aspect, stops the saliva and slides its parent away, bringing
 * NextInstrument in if CanShowNext is set. Edject later frees the tube in SecondMode, and
 * ReleaseSound then carries it off with SalivasNapkin. Two looping scale pulses, the start
 * indicator and the two-part indicator, are started and stopped by the methods at the end.
 */
using UnityEngine;
using DG.Tweening;

public class SalivaTube : BaseInstrument
{
	public GameObject StartIndicator;
	public Transform NextInstrument;
	public static SalivaTube Instance;
	public SpriteRenderer IndicatorPart1;
	public SpriteRenderer IndicatorPart2;
	public float IndicatorScale;
	private Vector3 startIndicatorScale;
	private Tween IndicatorTween;
	public static bool CanTreat;
	public bool CanShowNext;
	public bool SecondMode;
	private bool WasInstalled;

	private void Start()
	{
		Instance = this;
		CanTreat = false;
		// Read before any pulse runs, so StopIndicate can put IndicatorPart1 back to this rest
		// size.
		this.startIndicatorScale = this.IndicatorPart1.transform.localScale;
	}

	public override void BlackLightShow()
	{
		// The two-part indicator is stopped only once the tube is installed, while the start
		// indicator is stopped in every case.
		if (this.WasInstalled)
		{
			this.StopIndicate();
		}
		this.StopStartIndicate();
	}

	public override void ReleaseSound()
	{
		if (this.SecondMode)
		{
			// Reparenting under SalivasNapkin makes the tube ride along as that napkin slides to x
			// = 11 over 2.5 s, and the brackets appear only after the slide ends.
			base.transform.parent = SpawnManager.Instance.SalivasNapkin;
			base.transform.parent.DOMoveX(11f, 2.5f, false).SetEase(Ease.InOutCubic).OnComplete(delegate
			{
				SpawnManager.Instance.ShowBrackets();
			});
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (this.WasInstalled)
		{
			return;
		}
		// Only the first Saliva contact counts, because WasInstalled stays true afterwards;
		// contacts while onRoad are ignored.
		if (coll.tag == "Saliva" && !this.onRoad)
		{
			this.WasInstalled = true;
			// Static, so every later check of SalivaTube.CanTreat sees it until the next surgery's Start.
			SalivaTube.CanTreat = true;
			this.StopStartIndicate();
			this.StopIndicate();
			AudioController.DoNotReleaseMusic();
			AudioController.ReleaseSounds();
			AudioController.PlaySound("hp-12");
			this.StateController.State = InstrumentsStates.OnMouth;
			// With the collider off, dragging can raise no further triggers until Edject turns it
			// back on.
			base.GetComponent<PolygonCollider2D>().enabled = false;
			if (CameraAspectBehaviour.Aspect == Aspects.iPad)
			{
				base.transform.position = new Vector2(4.17f, -2.17f);
			}
			else
			{
				base.transform.position = new Vector2(4.5f, -2.8f);
			}
			// Drawers[1] goes to order 1 and Drawers[0] to order 17 in the Default layer, so the
			// two parts keep fixed depths once seated.
			this.Drawers[1].sortingLayerName = "Default";
			this.Drawers[1].sortingOrder = 1;
			this.Drawers[0].sortingLayerName = "Default";
			this.Drawers[0].sortingOrder = 17;
			DentistsCabinet.Instance.StopSaliva();
			// The tween targets the current parent, and the reparenting below lifts the tube one
			// level up while keeping its world position, so the parent slides to x = 11 while the
			// tube stays seated.
			base.transform.parent.DOMoveX(11f, 2.5f, false).SetEase(Ease.InOutCubic).OnComplete(delegate
			{
				if (this.CanShowNext)
				{
					// NextInstrument is registered with the napkins and aligned for the current
					// aspect before it eases to its aligned position over 2.5 s.
					DentistsCabinet.Instance.Napkins.Add(this.NextInstrument);
					CameraAspectBehaviour.Instance.AddNapkin(this.NextInstrument.GetComponent<GR_Alignment>(), true);
					CameraAspectBehaviour.Instance.AspectRepositionOne(this.NextInstrument.GetComponent<GR_Alignment>(), true);
					this.NextInstrument.DOMove(this.NextInstrument.GetComponent<GR_Alignment>().GetAlignedPosition(), 2.5f, false).SetEase(Ease.InOutBack);
				}
			});
			base.transform.parent = base.transform.parent.parent;
		}
	}

	public void ParentNapkinStart()
	{
	}

	public void Edject()
	{
		// startPosition is cleared and the collider re-enabled so the tube can be touched again,
		// and WasInstalled stays true, so the trigger handler will not install it a second time.
		base.GetComponent<SalivaTube>().startPosition = Vector3.zero;
		base.GetComponent<PolygonCollider2D>().enabled = true;
		this.SecondMode = true;
		this.Indicate();
	}

	private void OnTriggerExit2D(Collider2D coll)
	{
	}

	private void FixedUpdate()
	{
		// Only on iPad: Drawers[2] is shown while the tube moves and hidden once it is back at
		// start, and other states leave it as it is.
		if (CameraAspectBehaviour.Aspect == Aspects.iPad)
		{
			if (this.StateController.State == InstrumentsStates.Moving)
			{
				if (!this.Drawers[2].gameObject.activeSelf)
				{
					this.Drawers[2].gameObject.SetActive(true);
				}
			}
			else if (this.StateController.State == InstrumentsStates.AtStart && this.Drawers[2].gameObject.activeSelf)
			{
				this.Drawers[2].gameObject.SetActive(false);
			}
		}
	}

	public void StartIndicate()
	{
		// No start prompt once the tube is installed.
		if (SalivaTube.CanTreat)
		{
			return;
		}
		this.StartIndicator.SetActive(true);
		// Loops without end from the current scale to IndicatorScale times it, 0.5 s per loop,
		// until StopStartIndicate kills it.
		this.StartIndicator.transform.DOScale(this.StartIndicator.transform.localScale * this.IndicatorScale, 0.5f).SetLoops(-1);
	}

	public void StopStartIndicate()
	{
		this.StartIndicator.transform.DOKill(false);
		this.StartIndicator.SetActive(false);
	}

	public void Indicate()
	{
		// Both pulses are stopped first, which also resets IndicatorPart1 to its rest scale, so
		// with IndicatorScale 1.2 and a rest scale of 1 the new pulse grows from 1 to 1.2 every
		// 0.5 s until StopIndicate.
		this.StopStartIndicate();
		this.StopIndicate();
		this.IndicatorPart1.enabled = true;
		this.IndicatorPart2.enabled = true;
		this.IndicatorPart1.transform.DOScale(this.IndicatorPart1.transform.localScale * this.IndicatorScale, 0.5f).SetLoops(-1).OnComplete(delegate
		{
			this.IndicatorPart1.enabled = false;
			this.IndicatorPart2.enabled = false;
			this.IndicatorPart1.transform.localScale = this.startIndicatorScale;
		});
	}

	public void StopIndicate()
	{
		this.IndicatorPart1.transform.DOKill(false);
		this.IndicatorPart1.enabled = false;
		this.IndicatorPart2.enabled = false;
		this.IndicatorPart1.transform.localScale = this.startIndicatorScale;
	}
}
