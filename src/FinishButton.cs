/*
 * Button that slides between two world Y positions with DOTween and pulses in scale without end
 * from Start. A click stops its tweens, sets the DentistsCabinet countdown to 9 and slides the
 * button back to StartPosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FinishButton : MonoBehaviour, IPointerClickHandler {

    public float StartPosition;

    public float FinishPosition;

    public void OnPointerClick(PointerEventData eventData) {
    
        // Kills every tween on this transform, the endless scale pulse started in Start included.
        this.transform.DOKill();

        DentistsCabinet.Instance.CountdownValue = 9.0f;

        Hide();
    
    }
  
    public static FinishButton Instance;

    void Awake() {

        // The last instance to wake overwrites Instance.
        Instance = this;

    }

    void Start() {

        this.transform.DOScale(1.22f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
 
    public void Show() {
        
        this.transform.DOMoveY(FinishPosition, 0.6f).SetEase(Ease.OutBack);

    }

    public void Hide() {

        this.transform.DOMoveY(StartPosition, 0.5f).SetEase(Ease.InBack);

    }
   
}
