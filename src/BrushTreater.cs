/*
 * While its trigger overlaps a Tooth on physics layer 11 and the instrument is not Disabled, the
 * brush calls SetWhite on that tooth every physics step.
 */
using UnityEngine;

public class BrushTreater : MonoBehaviour
{
    public InstrumentState MainBehaviour;

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.gameObject.layer == 11 && MainBehaviour.State != InstrumentsStates.Disabled && other.GetComponent<Tooth>())
		{
            other.GetComponent<Tooth>().SetWhite();
		}
	}
}
