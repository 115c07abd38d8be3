using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ProbesHead : MonoBehaviour
{
	private float startPos;
	private float currentPos;

	private int toothIndex;

	private List<int> treated = new List<int>();

	private void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.tag == "Garbage/Top" || coll.tag == "Garbage/Bottom")
		{
			// Leaving debris resets the stroke tracking.
			startPos = 0;
			currentPos = 0;
		}
		if (coll.tag == "Tartar/Top" || coll.tag == "Tartar/Bottom")
		{
			// Leaving tartar with an enabled probe stops any fade tween on its sprite.
			if (transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.Disabled)
				DOTween.Kill(coll.gameObject.GetComponent<SpriteRenderer>());
		}
    }
}
