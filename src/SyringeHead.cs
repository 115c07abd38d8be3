/*
 * Picks the syringe's target on contact while the syringe is away from its start. In
 * BlackToothMode it takes a top or bottom gum, otherwise a Gum/None spot, and sets the instrument
 * to OnMouth unless it is Disabled.
 */
using UnityEngine;

public class SyringeHead : MonoBehaviour
{
	private float startPos;
	private float currentPos;
	public GameObject target;
	public Syringe Syringe;

	private void Awake()
	{
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (base.transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.AtStart)
		{
			this.startPos = base.transform.position.y;
			if (coll.tag == "Gum/Top" || coll.tag == "Gum/Bottom")
			{
				if (this.Syringe.BlackToothMode)
				{
					if (base.transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.Disabled)
					{
						base.transform.GetComponentInParent<InstrumentState>().State = InstrumentsStates.OnMouth;
						// Each later matching contact replaces target, so Completed acts on the
						// last one touched.
						this.target = coll.gameObject;
					}
					// In BlackToothMode a top or bottom gum ends the check whether or not it was
					// taken.
					return;
				}
			}
			if (coll.tag == "Gum/None" && !this.Syringe.BlackToothMode && base.transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.Disabled)
			{
				base.transform.GetComponentInParent<InstrumentState>().State = InstrumentsStates.OnMouth;
				this.target = coll.gameObject;
			}
		}
	}
}
