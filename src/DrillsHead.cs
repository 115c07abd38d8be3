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

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // A held drill (not disabled, not at its start in the tray) on a caries spot vibrates, drills
        // with its low sound and fades the spot; once it is gone the tooth's seal spot shows and the
        // tooth moves to the seal stage.
        if (coll.tag == "Caries" && transform.GetComponentInParent<InstrumentState>().State != InstrumentsStates.Disabled
            && parent.StateController.State != InstrumentsStates.AtStart && !parent.onRoad)
        {
            Vibration.Vibrate(1000);
            parent.PlayLowDrill();
            coll.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 1f).OnComplete(() =>
            {
                int toothIndex = int.Parse(coll.transform.parent.parent.name.Substring(2));
                coll.gameObject.SetActive(false);
                coll.transform.parent.GetChild(2).gameObject.SetActive(true);
                SpawnManager.Instance.RemoveCaries(toothIndex);
                parent.PlayIdleDrill();
            });
        }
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
