/*
 * On entering the idle state, clears ten bools, including the three landBreath variants. No idle
 * flag is touched.
 */
using UnityEngine;

public class Idle : StateMachineBehaviour {


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("walk", false);
        animator.SetBool("fly", false);
        animator.SetBool("firebreath", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("takeoff", false);
        animator.SetBool("landing", false);
        animator.SetBool("landattack",false);
        animator.SetBool("landBreath", false);
        animator.SetBool("landBreath1", false);
        animator.SetBool("landBreath2", false);
    }
    
}
