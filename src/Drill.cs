using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Drill : BaseInstrument
{
    private Tween workingSoundCall;

    public override void BlackLightShow()
    {
        SpawnManager.Instance.PlayCariesParticles();
    }
    /// <summary>
    /// Greys out the drill and moves it to layer 0 when no caries were spawned; a missing key
    /// leaves count at 0.
    /// </summary>
    public override void ShowDisabledCover()
    {
        int count = 0;
        SpawnManager.Instance.SpawnedDesease.TryGetValue(Disease.Caries, out count);
        if(count == 0)
        {
            gameObject.layer = 0;
            DisabledCover.gameObject.SetActive(true);
        }
            
    }
    public void Deactivate()
    {
        gameObject.layer = 0;
        DisabledCover.gameObject.SetActive(true);
    }

    public override void PlaySound()
    {
        // Plays the intro sound, then loops the working sound once the intro's length has elapsed,
        // unless ReleaseSound comes first.
        AudioController.ReleaseSounds();
        AudioController.PlaySound(InstrumentsSong);

        workingSoundCall = DOVirtual.DelayedCall(AudioController.GetSoundLength(InstrumentsSong), () => {
            AudioController.PlaySoundLoop(InstrumentsSound);
        });
    }
    public override void ReleaseSound()
    {
        // Stops the looped sound, the intro and the low drill, whichever are playing, and the
        // working sound still waiting for the intro to end.
        workingSoundCall.Kill();
        AudioController.ReleaseSounds();

        if (AudioController.IsSoundPlaying(InstrumentsSound))
        {
            AudioController.StopSound(InstrumentsSound);
        }
        if (AudioController.IsSoundPlaying(InstrumentsSong))
        {
            AudioController.StopSound(InstrumentsSong);
        }
        if (AudioController.IsSoundPlaying("drill_low"))
        {
            AudioController.StopSound("drill_low");
        }
    }

    public void PlayLowDrill()
    {
        // ReleaseSound stops "drill_low" first, so the check below always passes and the sound
        // restarts.
        ReleaseSound();
        if (!AudioController.IsSoundPlaying("drill_low"))
        {
            AudioController.PlaySound("drill_low");
        }
    }
    public void PlayIdleDrill()
    {
        ReleaseSound();
        AudioController.PlaySoundLoop(InstrumentsSound);
    }
}
