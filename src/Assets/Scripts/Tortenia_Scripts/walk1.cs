/*
 * When an animator state using this behaviour is entered, clears the Run and Attack bool
 * parameters.
 */
using UnityEngine;

public class Walk1 : StateMachineBehaviour 
{

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool ("Run", false);
		animator.SetBool ("Attack", false);
	}

}
