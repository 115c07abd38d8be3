/*
 * Handles the probe tip's contacts. Touching the object named material loads paste once, and
 * touching an unsealed Seal-tagged spot while loaded seals it, marks it for the light step,
 * updates SpawnManager and shows that tooth's particle effect.
 */
using UnityEngine;
using DG.Tweening;

public class SealProbeHead : MonoBehaviour
{
	public Sprite Sealed;
	public SpriteRenderer Material;
	public bool HaveMaterial;

	private void OnTriggerEnter2D(Collider2D other)
	{
		// HaveMaterial allows one load per seal, so the material shrinks only when the head was
		// empty.
		if (other.name == "material" && !this.HaveMaterial)
		{
			AudioController.PlaySound("Nab smes");
			this.HaveMaterial = true;
			this.Material.enabled = true;
			other.GetComponent<SealMaterial>().DecreaseSize();
			DOVirtual.DelayedCall(0.5f, delegate
			{
				SpawnManager.Instance.PlaySealParticles();
			}, true);
		}
		if (other.tag == "Seal" && !other.GetComponent<SealState>().HasSeaed && this.HaveMaterial)
		{
			AudioController.PlaySound("Нанесение пасты");
			Light.Instance.StopIndicate();
			Light.Instance.Indicate();
			DOVirtual.DelayedCall(0.5f, delegate
			{
				AudioController.ReleaseSounds();
				AudioController.PlaySound("hp-37");
			}, true);
			SpawnManager.Instance.StopSealParticles();
			// Marking the spot sealed stops another pass with paste from sealing it again.
			other.GetComponent<SealState>().HasSeaed = true;
			other.GetComponent<SealState>().CanLight = true;
			// The tooth index is the grandparent's name after its first two characters, so a name
			// such as ab5 gives 5, and the same index selects the object in SealParticlesPull;
			// int.Parse throws if that remainder is not a number.
			int toothIndex = int.Parse(other.transform.parent.parent.name.Substring(2));
			SpawnManager.Instance.RemoveSeal(toothIndex);
			this.HaveMaterial = false;
			this.Material.enabled = false;
			other.GetComponent<SpriteRenderer>().sprite = this.Sealed;
			other.GetComponent<SpriteRenderer>().color = Color.white;
			DentistsCabinet.Instance.SealParticlesPull[toothIndex].transform.position = other.transform.position;
			DentistsCabinet.Instance.SealParticlesPull[toothIndex].SetActive(true);
		}
	}
}
