/*
 * Handles clicks on a scene object: once Price reports its last phrase, a click hides the price
 * through MainManeger and restores the starting scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class NonCanvasButton : MonoBehaviour,IPointerClickHandler

{
	public DentistsCabinetFirst MainManeger;
    public Vector3 StartScale, MovingScale;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Price.Instance.LastPhrase)
        {
            MainManeger.HidePrice();
			// Stopping this transform's tweens first keeps a running scale animation from
			// overwriting the StartScale reset.
			transform.DOKill();
			transform.localScale=StartScale;
        }
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
