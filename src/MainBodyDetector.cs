/*
 * Sits on an obstacle's body collider and reports contacts to the parent Obstacle. Touching the
 * player starts a hearing, and touching a static obstacle on the same line makes the obstacle
 * change line.
 */
using UnityEngine;

public class MainBodyDetector : MonoBehaviour
{
    private Obstacle mainBehaviour;
    private void Awake()
    {
        mainBehaviour = GetComponentInParent<Obstacle>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // The hearing fires only on the player's line, when the player is not already hearing or
        // heading to the lift; isRewiewed limits it to once per obstacle.
        if (coll.tag == "Player" && mainBehaviour.CurrentLine == PeppasControllerCorridor.Instance.CurrentLine && !PeppasControllerCorridor.Instance.IsHearing && !mainBehaviour.isRewiewed && !PeppasControllerCorridor.Instance.IsGoingToLift)
        {
            if (mainBehaviour.CurrentLine == 3 && mainBehaviour.type == ObsType.Crutch)
                return;
            if (mainBehaviour.isGoingToLine)
                mainBehaviour.StopCrutching();
            // The int overload excludes 8, so the suffix is 5, 6 or 7.
            AudioController.PlaySound("hp-" + Random.Range(5,8));
            Corridor.Instance.StartHearing(mainBehaviour);
            PeppasControllerCorridor.Instance.StartHearing();
            mainBehaviour.isUnderRewiew = true;
            mainBehaviour.isRewiewed = true;
        }
        if (coll.tag == "StaticObstacle" && mainBehaviour.CurrentLine == coll.GetComponent<StaticObstacle>().CurrentLine)
        {
            if (mainBehaviour.isGoingToLine && mainBehaviour.CurrentLine != 3 && mainBehaviour.CurrentLine != 4)
            {
                mainBehaviour.StopCrutching();
                mainBehaviour.ResetPosition();
            }
            mainBehaviour.ChangeLine();            
        } 
    }
}
