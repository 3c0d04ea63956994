/*
 * When an animator state using this behaviour is entered, clears the Walk and Run bool parameters.
 */
using UnityEngine;

public class enemyAttack : StateMachineBehaviour 
{

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetBool ("Walk", false);
		animator.SetBool ("Run", false);
	}

}
