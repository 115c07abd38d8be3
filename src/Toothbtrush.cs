/// <summary>
/// Toothbrush instrument: it is greyed out and moved to layer 0 when no Yellow disease was spawned,
/// and under black light with no Yellow left it triggers CoolToothShow.
/// </summary>
public class Toothbtrush : BaseInstrument 
{
    public override void ShowDisabledCover()
    {
        int count = 0;
        SpawnManager.Instance.SpawnedDesease.TryGetValue(Disease.Yellow, out count);
        if (count == 0)
        {
            gameObject.layer = 0;
            DisabledCover.gameObject.SetActive(true);
        }
	}

    public override void BlackLightShow()
    {
        if (SpawnManager.Instance.GetDiseaseCount(Disease.Yellow) == 0)
        {
            DentistsCabinet.Instance.CoolToothShow();
        }
    }
}
