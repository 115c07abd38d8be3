/*
 * Scraping instrument that shows debris particles under black light. Activate and Deactivate
 * toggle usability through layer 10 or 0 and the cover. ShowDisabledCover greys the probe out once
 * neither garbage nor tartar remains; TryGetValue leaves 0 for a disease that was never spawned.
 */
using UnityEngine;

public class Probe : BaseInstrument
{
    public override void BlackLightShow()
    {
        SpawnManager.Instance.PlayGarbageParticles();
    }

    public void Cover()
    {
        DisabledCover.gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.layer = 0;
        DisabledCover.gameObject.SetActive(true);
    }

    public void Activate()
    {
        gameObject.layer = 10;
        DisabledCover.gameObject.SetActive(false);
    }
    public override void ShowDisabledCover()
    {
        int garbageCount = 0;
        int tartarCount = 0;
        SpawnManager.Instance.SpawnedDesease.TryGetValue(Disease.Garbage, out garbageCount);
        SpawnManager.Instance.SpawnedDesease.TryGetValue(Disease.Tartar, out tartarCount);
        if (garbageCount == 0 && tartarCount == 0)
        {
            gameObject.layer = 0;
            DisabledCover.gameObject.SetActive(true);
        }
    }
}
