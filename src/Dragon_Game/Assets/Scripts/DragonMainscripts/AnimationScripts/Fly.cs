/*
 * On entering the fly state, clears the other movement and attack bools, including FlyAttack and
 * LevelCompletionBreath, so only the fly flag stays as it was.
 */
using UnityEngine;

public class Fly : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("walk", false);
        animator.SetBool("idle", false);
        animator.SetBool("firebreath", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("landattack", false);
        animator.SetBool("takeoff", false);
        animator.SetBool("landing", false);

        animator.SetBool("FlyAttack", false);

        animator.SetBool("LevelCompletionBreath", false);
    }

   
}
