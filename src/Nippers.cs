/*
 * Tooth-pulling instrument that shows black teeth under black light and snaps to
 * Positions[toothIndex] while pulling, so Positions needs an entry for every tooth index used.
 * Layer 10 makes it usable, while layer 0 with the cover greys it out; Cover only shows the
 * overlay.
 */
using UnityEngine;

public class Nippers : BaseInstrument
{
    public Vector2[] Positions;

    public override void BlackLightShow()
    {
        SpawnManager.Instance.ShowBlackTooth();
    }

    public void SetPosition(int toothIndex)
    {
        transform.position = Positions[toothIndex];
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
    /// <summary>
    /// Greys out the nippers when no black teeth remain.
    /// </summary>
    public override void ShowDisabledCover()
    {
        if (SpawnManager.Instance.BlackToothsCount == 0)
        {
            gameObject.layer = 0;
            DisabledCover.gameObject.SetActive(true);
        }
            
    }
}
