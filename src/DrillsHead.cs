using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class DrillsHead : MonoBehaviour
{
    private Drill parent;

    private void Awake()
    {
        parent = GetComponentInParent<Drill>();
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // Leaving a caries spot with an enabled drill stops vibration and any fade tween on that
        // spot's sprite.
        if (coll.tag == "Caries" && transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.Disabled)
        {
            Vibration.Cancel();
            DOTween.Kill(coll.gameObject.GetComponent<SpriteRenderer>());
        }
    }
}
