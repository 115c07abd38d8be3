using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ProbesHead : MonoBehaviour
{
	private float startPos;
	private float currentPos;

	private int toothIndex;

	private List<int> treated = new List<int>();

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (transform.GetComponentInParent<InstrumentState>().State == InstrumentsStates.Disabled)
			return;
		if (coll.tag == "Garbage/Top" || coll.tag == "Garbage/Bottom")
		{
			// A stroke is measured from where the probe enters the debris.
			startPos = transform.position.y;
			currentPos = startPos;
		}
		if (coll.tag == "Tartar/Top" || coll.tag == "Tartar/Bottom")
		{
			// Holding the probe on tartar fades it; leaving kills the fade.
			coll.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 1f).OnComplete(() => Remove(coll, Disease.Tartar));
		}
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if ((coll.tag == "Garbage/Top" || coll.tag == "Garbage/Bottom") && transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.Disabled)
		{
			// A stroke of more than 0.3 units over the debris scrapes it off.
			currentPos = transform.position.y;
			if (Mathf.Abs(currentPos - startPos) > 0.3f)
				Remove(coll, Disease.Garbage);
		}
	}

	private void Remove(Collider2D coll, Disease type)
	{
		// The tooth index comes from the tooth's name after two characters; each tooth is counted once.
		toothIndex = int.Parse(coll.GetComponentInParent<Tooth>().name.Substring(2));
		coll.gameObject.SetActive(false);
		if (treated.Contains(toothIndex))
			return;
		treated.Add(toothIndex);
		SpawnManager.Instance.RemoveDeseaseInList(type);
		SpawnManager.Instance.RemoveGarbage(toothIndex);
	}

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
