/*
 * Moves this object with a DOTween tween from its local position to CompletedPosition, then snaps
 * it back to the local position recorded in Awake.
 */
using DG.Tweening;
using UnityEngine;

public class Piston : MonoBehaviour
{
    public Vector3 CompletedPosition;
    private Vector3 startPos;

    private void Awake()
    {
        startPos = gameObject.transform.localPosition;
    }

    public void InjectionStart(float time)
    {
        transform.DOLocalMove(CompletedPosition, time);
    }

    public void InjectionComplete()
    {
        transform.localPosition = startPos;

    }
}
