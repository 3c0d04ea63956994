using UnityEngine;

public class Walk : StateMachineBehaviour
{

    /// <summary>
    /// Clears the other movement flags on entry. "walk" itself keeps its value.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("idle",false);
		
        animator.SetBool("fly", false);
        animator.SetBool("firebreath", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("landattack", false);
        animator.SetBool("takeoff", false);
        animator.SetBool("landing", false);
    }

   
}
