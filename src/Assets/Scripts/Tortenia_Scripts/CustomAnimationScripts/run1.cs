/*
 * Clears the Walk and Attack bool parameters on entering this animator state, so neither fires
 * again.
 */
using UnityEngine;

public class Run1 : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool ("Walk", false);
		animator.SetBool ("Attack", false);
	}
}
