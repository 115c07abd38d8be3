/*
 * Drives a door Animator in a parent object: the DoorCloser collider closes an open door, and a
 * Crutch obstacle heading to its line opens it with a sound.
 */
using UnityEngine;

public class DoorState : MonoBehaviour
{
    private Animator animator;

    private void Start()
    {
        animator = GetComponentInParent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "DoorCloser" && animator.GetBool("IsOpened"))
        {
            animator.SetBool("IsOpened", false);
        }
        // The tag is checked first, so the Obstacle lookup runs only on obstacle colliders.
        if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().type == ObsType.Crutch && coll.GetComponent<Obstacle>().isGoingToLine)
        {
            AudioController.PlaySound("Koza otk dver");
            GetComponentInParent<Animator>().SetBool("IsOpened", true);
        }
    }
}
