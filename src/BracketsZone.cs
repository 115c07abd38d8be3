/*
 * Applies a dropped bracket type to the mouth by showing the matching bracket object, storing the
 * type, playing a sound and ending the cabinet stage. The finish button is shown only once, 0.5 s
 * after the first drop.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BracketsZone : MonoBehaviour
{
    public GameObject[] Types;

    private bool IsFinishBTNShown;

    public void SetBrackets(BracketsType type)
    {
        if (!IsFinishBTNShown)
        {
            IsFinishBTNShown = true;
            DOVirtual.DelayedCall(0.5f, () => {FinishButton.Instance.Show();});

        }
        // Types needs at least six entries because T1 to T6 map to indexes 0 to 5; any other value
        // leaves the shown bracket unchanged.
        switch (type)
        {
            case BracketsType.T1:
                DisableAllBrackets();
                Types[0].SetActive(true);
                break;
            case BracketsType.T2:
                DisableAllBrackets();
                Types[1].SetActive(true);
                break;
            case BracketsType.T3:
                DisableAllBrackets();
                Types[2].SetActive(true);
                break;
            case BracketsType.T4:
                DisableAllBrackets();
                Types[3].SetActive(true);
                break;
            case BracketsType.T5:
                DisableAllBrackets();
                Types[4].SetActive(true);
                break;
            case BracketsType.T6:
                DisableAllBrackets();
                Types[5].SetActive(true);
                break;
            default:
                break;
        }

        // These run on every drop, including a repeated one.
        BufferManager.SetVar(BufferManager.Vars.BracketsType, type);
        AudioController.PlaySound("Брекеты 2");

        DentistsCabinet.Instance.Finish();
    }

    private void DisableAllBrackets()
    {
        for (int i = 0; i < Types.Length; i++)
        {
            Types[i].SetActive(false);
        }
    }
}
