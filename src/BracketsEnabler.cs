/*
 * On click, slides the extra napkin and bracket into view over 0.5 s and enables both bracket
 * colliders at once. Once the bracket arrives, it makes (2.158, 0) the bracket's return point and
 * hides itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class BracketsEnabler : MonoBehaviour, IPointerClickHandler
{
    public BoxCollider2D Type1;
    public BoxCollider2D Type2;

    public Transform AdditiveNapkin;
    public Transform AdditiveBracket;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        AdditiveNapkin.DOLocalMoveX(1.219f, 0.5f);
        AdditiveNapkin.DOScaleX(1.022037f, 0.5f);
        AdditiveBracket.DOLocalMoveX(2.158f, 0.5f).OnComplete(() => {
            AdditiveBracket.GetComponent<Brackets>().startPosition = new Vector2(2.158f, 0);
            gameObject.SetActive(false);
        });
        Type1.enabled = true;
        Type2.enabled = true;
    }
}
