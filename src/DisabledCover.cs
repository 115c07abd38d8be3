/*
 * Answers a press on the cover with the "hp-11" sound when SalivaTube.CanTreat is false, unless
 * that sound is already playing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DisabledCover : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if(!SalivaTube.CanTreat)
        if (!AudioController.IsSoundPlaying("hp-11"))
            AudioController.PlaySound("hp-11");
    }
}
