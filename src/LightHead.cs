/*
 * Finishes a treatment when the lamp head touches a tooth. A lightable seal fades out over 1 s,
 * and a partless tooth is set normal after 1 s. In both cases the disease counts and particles are
 * updated before EndCheck runs.
 */
using DG.Tweening;
using UnityEngine;

public class LightHead : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Seal" && other.GetComponent<SealState>().CanLight)
        {
            // Cleared before the fade starts, so re-entering during the fade starts no second one.
            other.GetComponent<SealState>().CanLight = false;
            other.GetComponent<SpriteRenderer>().DOFade(0, 1f).OnComplete(() =>
            {
                // The index is the grandparent's name after its first two characters; for example,
                // "xx7" gives 7.
                int toothIndex = int.Parse(other.transform.parent.parent.name.Substring(2));
                SpawnManager.Instance.RemoveDeseaseInList(Disease.Caries);
                SpawnManager.Instance.RemoveToothToZoom(toothIndex);
                SpawnManager.Instance.MoveCameraToNext();

                SpawnManager.Instance.RemoveLightParticles(toothIndex);

                EndCheck();
            });
        }
        if (other.gameObject.layer == 25 && other.GetComponent<Tooth>().IsPartless)
        {
            other.GetComponent<Tooth>().IsPartless = false;
            DOVirtual.DelayedCall(1f, () => {
                other.GetComponent<Tooth>().SetNormal();
                SpawnManager.Instance.RemoveDeseaseInList(Disease.Partless);
                int toothIndex = int.Parse(other.transform.name.Substring(2));
                SpawnManager.Instance.RemoveLightParticles(toothIndex);

                EndCheck();
            });
        }
    }

    private void EndCheck()
    {
        int cariesCount = SpawnManager.Instance.GetDiseaseCount(Disease.Caries);
        int partlessCount = SpawnManager.Instance.GetDiseaseCount(Disease.Partless);
        // The napkin hides only when no caries and no partless teeth remain.
        if (cariesCount <= 0 && partlessCount <= 0)
        {
            SpawnManager.Instance.HideMinigameNapkin();
        }
    }
}
