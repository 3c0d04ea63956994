using UnityEngine;

public class Landing : StateMachineBehaviour
{

    /// <summary>
    /// Clears the other movement flags on entry. "landing" itself keeps its value.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("walk", false);
        animator.SetBool("fly", false);
        animator.SetBool("idle", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("landattack", false);
	
        animator.SetBool("takeoff", false);
        animator.SetBool("fly-glide", false);
    }

    
}
