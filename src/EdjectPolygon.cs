/*
 * Calls React on the linked NippersHead when a layer-25 object enters this trigger.
 */
using UnityEngine;

public class EdjectPolygon : MonoBehaviour {
    public NippersHead NippersHead;
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == 25)
        {
            NippersHead.React();
        }
    }
}
