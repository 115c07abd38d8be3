/*
 * Lets the player drag a spray once SalivaTube.CanTreat is set. Starting a drag sets the Moving
 * state, disables the paired SecondSpray's collider, starts particles and sound, enlarges and
 * rotates the spray and raises its sorting orders by 10; the spray then follows the pointer at the
 * grab offset. Ending the drag, or staying Disabled too long, calls Back, which tweens the spray
 * home and on arrival undoes those changes and asks SprayEnabler to reset. onRoad blocks new drags
 * during the return, and the +10 and -10 sorting steps must stay paired.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Spray : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public enum Direction
	{
		Up,
		Down,
		None
	}

	public InstrumentState StateController;
	public SpriteRenderer[] Drawers;
	public SpriteRenderer Shadow;
	public SpriteRenderer Shadow2;
	[HideInInspector]
	public Transform TreatedTooth;
	public float MovingScaleIPad;
	public float MovingScale;
	public float MovingRotationIPad;
	public float MovingRotation;
	public float StartScale;
	public float StartRotation;
	public float dragMultiplier =  0.05f;
	public bool DetectDirections = true;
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
	private Spray.Direction direction = Spray.Direction.None;
	private float dragTime;
	private float dragDistance;
	/// <summary>
	/// Set once the return has started for this drag, so later drag and end events do nothing and
	/// dragTime stops counting.
	/// </summary>
	private bool haveToReturn;
	private bool onRoad;
	private bool isClamped;
	private float dragDirectionDistance;
	private Vector3 firstTouchPosition;
	private Vector3 lastTouchPosition;
	public bool wasPlayed;
	public Transform particles;
	public Vector3 particlesStartPosition;
	public Transform AdditiveNapkin;
	public Transform SecondSpray;

	private void Awake()
	{
		this.startPosition = base.transform.localPosition;
		this.dragDistance = Screen.height * this.dragMultiplier;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			Debug.Break();
		}
		if (!this.haveToReturn)
		{
			// Counts seconds since OnBeginDrag reset it, and OnDrag sends the spray back once it
			// is Disabled and this passes 0.7 s.
			this.dragTime += Time.deltaTime;
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!SalivaTube.CanTreat)
		{
			return;
		}
		if (this.StateController.State != InstrumentsStates.Disabled && !this.onRoad)
		{
			this.StateController.State = InstrumentsStates.Moving;
			// The other spray cannot be grabbed until this one is back home.
			this.SecondSpray.GetComponent<BoxCollider2D>().enabled = false;
			// wasPlayed is set on both sprays, so the longer cue plays only on the first drag of
			// either one, and later drags play just the spraying sound.
			if (!this.wasPlayed)
			{
				this.SecondSpray.GetComponent<Spray>().wasPlayed = true;
				this.wasPlayed = true;
				AudioController.ReleaseSounds();
				AudioController.PlaySound("hp-25");
				AudioController.PlaySound(new string[]
				{
					"hp-25",
					"spraying"
				}, 0f);
			}
			else
			{
				AudioController.ReleaseSounds();
				AudioController.PlaySound("spraying");
			}
		}
		else
		{
			if (!SalivaTube.CanTreat && !AudioController.IsSoundPlaying("hp-11"))
			{
				AudioController.PlaySound("hp-11");
			}
			return;
		}
		// The particles are moved back to local x 2.66 before each play.
		this.particles.localPosition = new Vector3(2.66f, this.particles.localPosition.y, this.particles.localPosition.z);
		this.particles.GetComponent<ParticleSystem>().Play();
		this.haveToReturn = false;
		this.dragTime = 0f;
		this.Shadow.enabled = false;
		this.Shadow2.enabled = false;
		if (CameraAspectBehaviour.Aspect == Aspects.iPad)
		{
			base.transform.localScale = this.MovingScaleIPad * Vector3.one;
		}
		else
		{
			base.transform.localScale = this.MovingScale * Vector3.one;
		}
		base.transform.localRotation = Quaternion.Euler(0f, 0f, (CameraAspectBehaviour.Aspect == Aspects.iPad) ? this.MovingRotationIPad : this.MovingRotation);
		for (int i = 0; i < this.Drawers.Length; i++)
		{
			// Raised for the drag and lowered by the same 10 when Back finishes.
			this.Drawers[i].sortingOrder += 10;
		}
		this.screenPoint = Camera.main.WorldToScreenPoint(base.transform.position);
		// The offset keeps the grab point under the pointer, and the spray's own screen depth
		// makes ScreenToWorldPoint land in the spray's plane.
		this.offset = base.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z));
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!SalivaTube.CanTreat)
		{
			return;
		}
		// No movement while seated or treating, nor while returning home.
		if (this.StateController.State != InstrumentsStates.OnMouth && this.StateController.State != InstrumentsStates.Treating && !this.onRoad)
		{
			if (this.StateController.State == InstrumentsStates.Disabled)
			{
				if (this.haveToReturn)
				{
					return;
				}
				// A Disabled spray still follows the pointer until 0.7 s after the drag started,
				// then returns.
				if (this.dragTime > 0.7f)
				{
					this.haveToReturn = true;
					this.Back();
				}
			}
			this.cursorPoint.Set(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
			this.cursorPosition = Camera.main.ScreenToWorldPoint(this.cursorPoint) + this.offset;
			base.transform.position = this.cursorPosition;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!SalivaTube.CanTreat)
		{
			return;
		}
		if (AudioController.IsSoundPlaying("spraying"))
		{
			AudioController.StopSound("spraying");
		}
		this.particles.GetComponent<ParticleSystem>().Stop();
		if (this.StateController.State == InstrumentsStates.Disabled)
		{
			// Disabled during the drag and let go before its 0.7 s: sent back as OnDrag would.
			if (!this.haveToReturn)
			{
				this.haveToReturn = true;
				this.Back();
			}
			return;
		}
		if (this.haveToReturn)
		{
			return;
		}
		if (this.StateController.State == InstrumentsStates.Treating)
		{
			// A treating spray's running tweens are killed before it is sent back.
			base.transform.DOKill(false);
		}
		// OnMouth keeps the spray where it is, and any other state goes to AtStart and returns
		// unless a return is already under way.
		if (this.StateController.State != InstrumentsStates.OnMouth)
		{
			this.StateController.State = InstrumentsStates.AtStart;
			if (!this.onRoad)
			{
				this.Back();
			}
		}
	}

	public void Back()
	{
		if (!SalivaTube.CanTreat)
		{
			return;
		}
		// onRoad stays true for the 1 s trip and blocks drags until the completion callback clears
		// it.
		this.onRoad = true;
		base.transform.DOLocalMove(this.startPosition, 1f, false).OnComplete(delegate
		{
			// Once home, the second spray can be grabbed again, the shadows return, sorting drops
			// back by 10, and SprayEnabler.Reset may fold the spray tools away.
			this.SecondSpray.GetComponent<BoxCollider2D>().enabled = true;
			this.Shadow.enabled = true;
			this.Shadow2.enabled = true;
			for (int i = 0; i < this.Drawers.Length; i++)
			{
				this.Drawers[i].sortingOrder -= 10;
			}
			this.onRoad = false;
			SprayEnabler.Instance.Reset();
		});
		base.transform.DOScale(this.StartScale * Vector3.one, 1f);
		base.transform.DORotate(new Vector3(0f, 0f, this.StartRotation), 1f, RotateMode.Fast);
	}
}
