/*
 * Reacts to the player's body touching a door or a static obstacle by playing one of two hit
 * sounds at random, hitting the player and halting the corridor.
 */
using UnityEngine;
using OBTAVEL_Prototype;

public class PappasBodyDetector : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D coll)
	{
        // Because && binds tighter than ||, a Door contact qualifies by itself. The hearing, line,
        // loss and lift checks apply only to StaticObstacle contacts.
        if (coll.tag == "Door" || coll.tag == "StaticObstacle" && !PeppasControllerCorridor.Instance.IsHearing && coll.GetComponent<StaticObstacle>().CurrentLine == PeppasControllerCorridor.Instance.CurrentLine
            && !Corridor.Instance.isLoose && !PeppasControllerCorridor.Instance.IsGoingToLift)
        {
			if(Random.Range(0, 2) == 0)
				AudioController.PlaySound("Удар с птичками");
			else
				AudioController.PlaySound("Удар со звездочками");

			PeppasControllerCorridor.Instance.Hit();
			Corridor.Instance.StopSpawnAndScrolling();
        }
	}
}
