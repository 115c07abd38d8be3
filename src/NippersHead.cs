/*
 * Grabs a black tooth when the nippers' head enters it and pulls that tooth on React. Entry locks
 * IsOnTooth, switches the nippers to Treating, snaps them to the tooth and moves the back part to
 * the Default layer. React restores the layer, hides the tooth, lowers the black count and frees
 * IsOnTooth 0.5 s later.
 */
using System.Collections;
using UnityEngine;

public class NippersHead : MonoBehaviour
{
    public Nippers Parent;
    public SpriteRenderer BackPart;

    public bool IsOnTooth;

    private string tagPrefix;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // The tag is expected as "Tooth_N"; a shorter tag is compared whole.
        tagPrefix = coll.tag.Substring(0, System.Math.Min(5, coll.tag.Length));
        if (coll.gameObject.layer == 25 && tagPrefix == "Tooth" && !IsOnTooth && coll.GetComponent<Tooth>().IsBlack)
        {
            if (!coll.GetComponent<Tooth>().ISBadGum)
            {
                Nippers nippers = GetComponentInParent<Nippers>();
                // The index follows the "Tooth_" prefix, so "Tooth_14" gives 14.
                int toothIndex = System.Convert.ToInt32(coll.tag.Substring(6));
                // Indexes 12 and above are refused while IsInUpPlayZone is set, and 0 to 11 while
                // it is not; for example, index 14 in the upper zone returns here.
                if ((toothIndex > 11 && nippers.IsInUpPlayZone) || (toothIndex < 12 && !nippers.IsInUpPlayZone))
                {
                    return;
                }
                nippers.startPointerPos = Input.mousePosition;
                IsOnTooth = true;
                Parent.StateController.State = InstrumentsStates.Treating;

                Parent.SetPosition(toothIndex);

                Parent.GetComponent<Nippers>().TreatedTooth = coll.transform;

                BackPart.sortingLayerName = "Default";
                BackPart.sortingOrder = 0;
            }
            else
            {
                // A black tooth with a bad gum is refused with a sound.
                AudioController.ReleaseSounds();
                AudioController.PlaySound("hp-17");
                return;
            }
        }
    }

    public void React()
    {
        AudioController.PlaySound("Вырываем зуб");
        BackPart.sortingLayerName = "Instruments";
        Parent.StateController.State = InstrumentsStates.Moving;
        Parent.GetComponent<Nippers>().TreatedTooth.GetComponent<Tooth>().HideAway();
        SpawnManager.Instance.DecreaseBlack();

        StartCoroutine(CanTreat());
    }

    private IEnumerator CanTreat()
    {
        yield return new WaitForSeconds(0.5f);
        IsOnTooth = false;
    }

    public void BackOnNapkin()
    {
        BackPart.sortingLayerName = "Instruments";
        BackPart.sortingOrder = 2;
    }
}
