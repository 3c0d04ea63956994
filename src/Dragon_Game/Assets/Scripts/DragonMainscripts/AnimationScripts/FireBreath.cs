/*
 * On entering its animator state, clears seven bool parameters while leaving firebreath itself as
 * set. State exit does nothing.
 */
using UnityEngine;

public class FireBreath : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("walk", false);
        animator.SetBool("fly", false);
        animator.SetBool("idle", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("landattack", false);
        animator.SetBool("takeoff", false);
        animator.SetBool("landing", false);

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

       
    }
}
