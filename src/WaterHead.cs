/*
 * Rinse head for the water instrument. The trigger callbacks mark treatment while the head touches
 * the object named ToothEdjectPolygon and CanTreat is set. Update then advances either this head's
 * own start-mode progress or SpawnManager's. In start mode, 3 seconds of accumulated contact
 * unlock the next instruments once.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterHead : MonoBehaviour
{
    [HideInInspector] public bool soundStarted;
    [HideInInspector] public bool hasDamped;
    /// <summary>
    /// Never reset here, so contact time accumulates across separate touches until the 3 second
    /// goal is met.
    /// </summary>
    private float dampingAmount;

    public bool CanTreat;
    public bool StartMode;
    public Image Indicator;
    public Image Indicator2;
    public bool isTreating;


    private void Update()
    {
        if (isTreating)
        {
            // StartMode chooses which progress to drive and which indicator to show: Indicator for
            // this head, Indicator2 for SpawnManager's damping.
            if(StartMode)
            {
                WaterDamping();
            }
            else
            {
                SpawnManager.Instance.WaterDamping();
            }
        }
    }

    public void WaterDamping()
    {
        if (hasDamped)
        {
            return;
        }
        dampingAmount += Time.deltaTime;
        // The fill runs from 0 to 1 over 3 seconds; after 1.5 seconds it is 0.5.
        Indicator.fillAmount = dampingAmount / 3;
        Indicator.transform.position = transform.GetChild(0).position;
        if (dampingAmount > 3f)
        {
            // hasDamped makes the unlocking below run once, since the early return blocks later
            // calls.
            hasDamped = true;
            Indicator.enabled = false;
            DentistsCabinet.Instance.Probe.GetChild(0).GetComponent<Probe>().Activate();
            DentistsCabinet.Instance.Dandruff.GetChild(0).GetComponent<Dandruff>().Activate();
            DentistsCabinet.Instance.Spray.GetChild(2).GetComponent<SprayEnabler>().Activate();
            DentistsCabinet.Instance.Nippers.GetChild(0).GetComponent<Nippers>().Activate();
            DentistsCabinet.Instance.WaterStart.GetChild(0).GetComponent<Water>().Deactivate();
            // The syringe is unlocked only if at least one Black disease was spawned.
            if (SpawnManager.Instance.GetDiseaseCount(Disease.Black) > 0)
            {
                DentistsCabinet.Instance.Syringe.GetChild(0).GetComponent<Syringe>().Activate();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
	    if (CanTreat && other.name == "ToothEdjectPolygon")
		{	
			// soundStarted keeps re-entries from starting a second loop of the rinse sound.
			if(!soundStarted)
			{
				soundStarted = true;
                AudioController.PlaySoundLoop("Ополаскиваем полость рта");
			}
			isTreating = true;
            if(StartMode)
            {
                Indicator.enabled = true;
            }
            else
            {
                Indicator2.enabled = true;
            }
		}
	}

    private void OnTriggerStay2D(Collider2D other)
    {
	    if (CanTreat && other.name == "ToothEdjectPolygon")
		{
			// Re-asserting isTreating each physics step keeps progress running while contact
			// lasts.
			isTreating = true;
		}
	}

    private void OnTriggerExit2D(Collider2D other)
    {
	    // The exit handling ignores CanTreat, so leaving always stops treatment, hides the
	    // indicator and stops the sound.
	    if (other.name == "ToothEdjectPolygon")
        {
            if (StartMode)
            {
                Indicator.enabled = false;
            }
            else
            {
                Indicator2.enabled = false;
            }
            isTreating = false;
			soundStarted = false;
            AudioController.StopSound("Ополаскиваем полость рта");
        }
    }
}
