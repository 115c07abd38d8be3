/*
 * Resumes the corridor through PeppaRepair whenever the animator state it is attached to exits.
 */
using UnityEngine;

public class HitStop : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Corridor.Instance.PeppaRepair ();
	}
}
