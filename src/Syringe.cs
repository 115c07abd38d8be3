/*
 * Runs the syringe's injection. SyringeHead moves it to OnMouth on a matching gum, and a tap then
 * plays a 2 s piston injection, after which Completed resets the syringe and sends it back.
 * Depending on BlackToothMode, Completed either clears a tooth's bad gum or lowers SpawnManager's
 * syringe points. CanTreat stops another tap from starting a second injection meanwhile.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Syringe : BaseInstrument, IPointerDownHandler, IEventSystemHandler
{
	public SyringeHead Head;
	public Piston Piston;
	public bool CanTreat = true;
	[HideInInspector]
	public bool BlackToothMode = true;

	public override void BlackLightShow()
	{
		SpawnManager.Instance.PlayGymParticles(this.BlackToothMode);
	}

	public void Cover()
	{
		// Unlike Deactivate, leaves the layer unchanged.
		this.DisabledCover.gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		base.gameObject.layer = 0;
		this.DisabledCover.gameObject.SetActive(true);
	}

	public void Activate()
	{
		base.gameObject.layer = 10;
		this.DisabledCover.gameObject.SetActive(false);
	}

	public void AllowBrush()
	{
		// Starts at 1, so Instruments[0] keeps its state while every other instrument returns to
		// AtStart.
		for (int i = 1; i < DentistsCabinet.Instance.Instruments.Length; i++)
		{
			DentistsCabinet.Instance.Instruments[i].State = InstrumentsStates.AtStart;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (this.StateController.State == InstrumentsStates.OnMouth && this.CanTreat)
		{
			this.CanTreat = false;
			AudioController.PlaySound("Ykol");
			this.Piston.InjectionStart(2f);
			// Scheduled just past the piston's 2 s, with time scale ignored.
			DOVirtual.DelayedCall(2.01f, this.Completed, true);
		}
	}

	private void Completed()
	{
		// Skipped if the syringe already went back, so the target is never processed twice; the
		// syringe may inject again either way.
		this.CanTreat = true;
		if (this.StateController.State == InstrumentsStates.AtStart)
		{
			return;
		}
		this.StateController.State = InstrumentsStates.AtStart;
		this.SetStartRotation();
		this.Piston.InjectionComplete();
		if (this.BlackToothMode)
		{
			if (this.Head.target != null)
			{
				// The index comes from the gum's grandparent name after its first two characters,
				// as in SealProbeHead, and that tooth's gum is then cleared and its Tooth no
				// longer marked as a bad gum.
				int toothIndex = int.Parse(this.Head.target.transform.parent.parent.name.Substring(2));
				SpawnManager.Instance.RemoveGym(toothIndex);
				this.Head.target.SetActive(false);
				this.Head.target.transform.parent.GetComponentInParent<Tooth>().ISBadGum = false;
			}
		}
		else
		{
			this.Head.target.SetActive(false);
			SpawnManager.Instance.DereaseSyringePoints();
		}
		this.Back();
	}

	public override void PlaySound()
	{
		if (this.BlackToothMode)
		{
			AudioController.ReleaseSounds();
			AudioController.PlaySound(this.InstrumentsSong);
		}
	}
}
