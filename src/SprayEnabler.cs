/*
 * Opens and folds the spray tools. A tap, accepted only after SalivaTube.CanTreat, slides the
 * additive napkin and spray out, starts SpawnManager's smells and enables both spray colliders.
 * Reset runs when a spray finishes returning and folds everything back only when both clouds are
 * inactive. Cover, Deactivate and Activate switch the object's layer and its disabled cover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class SprayEnabler : MonoBehaviour, IPointerDownHandler, IEventSystemHandler
{
	public BoxCollider2D Spray1;
	public BoxCollider2D Spray2;
	public Transform AdditiveNapkin;
	public Transform AdditiveSpray;
	public static SprayEnabler Instance;
	public SpriteRenderer DisabledCover;

	private void Awake()
	{
		SprayEnabler.Instance = this;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!SalivaTube.CanTreat)
		{
			return;
		}
		this.AdditiveNapkin.DOLocalMoveX(1.111f, 0.5f, false);
		this.AdditiveNapkin.DOScaleX(0.8833261f, 0.5f);
		SpawnManager.Instance.SmellsBegin();
		this.AdditiveSpray.DOLocalMoveX(1.94f, 0.5f, false).OnComplete(delegate
		{
			// The additive spray gets this new home, so its Back returns here, and this collider
			// is switched off so the tap cannot repeat.
			this.AdditiveSpray.GetComponent<Spray>().startPosition = new Vector2(1.94f, -0.067f);
			base.GetComponent<BoxCollider2D>().enabled = false;
		});
		this.Spray1.enabled = true;
		this.Spray2.enabled = true;
	}

	public void Reset()
	{
		// Leaves the tools open while either cloud is still active, so a spray returning then does
		// not fold them.
		if (!SpawnManager.Instance.cloud1.gameObject.activeSelf && !SpawnManager.Instance.cloud2.gameObject.activeSelf)
		{
			this.Spray1.enabled = false;
			this.Spray2.enabled = false;
			this.AdditiveNapkin.DOLocalMoveX(0.181f, 0.5f, false);
			this.AdditiveNapkin.DOScaleX(0.4362848f, 0.5f);
			this.AdditiveSpray.DOLocalMoveX(0.014f, 0.5f, false).OnComplete(delegate
			{
				this.AdditiveSpray.gameObject.SetActive(false);
				this.DisabledCover.gameObject.SetActive(true);
			});
		}
	}

	public void Cover()
	{
		// Same effect as Deactivate, and Activate undoes both by setting layer 10 and hiding the
		// cover.
		base.gameObject.layer = 0;
		this.DisabledCover.gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		base.gameObject.layer = 0;
		this.DisabledCover.gameObject.SetActive(true);
	}

	public void Activate()
	{
		base.gameObject.layer = 10;
		this.DisabledCover.gameObject.SetActive(false);
	}
}
