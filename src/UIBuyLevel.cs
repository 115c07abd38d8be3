/*
 * Shows a buy panel that freezes game time and stops PeppasController's steps. Buy and exit both
 * restore time, shrink the panel and call CorridorOrLiftLoad; they differ only in the isBuy value
 * they leave.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIBuyLevel : MonoBehaviour
{
    public static UIBuyLevel instance;
    public RectTransform panelBuy;
    public bool isBuy;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void BtnBuy()
    {
        isBuy = true;
        Time.timeScale = 1;
        panelBuy.DOScale(0, 1).SetUpdate(true);
        PeppasController.Instance.CorridorOrLiftLoad();

    }

    public void PanelByShow()
    {
        Time.timeScale = 0;
        // SetUpdate(true) runs the tween on unscaled time; without it, the time scale of 0 set
        // above would freeze the panel at its start size.
        panelBuy.DOScale(.8f, 1).SetUpdate(true);
        PeppasController.Instance.stopSteps = true;

    }    
    public void BtnExit()
    {
        isBuy = false;
        Time.timeScale = 1;
        panelBuy.DOScale(0, 1).SetUpdate(true);
        PeppasController.Instance.CorridorOrLiftLoad();

    }
}
