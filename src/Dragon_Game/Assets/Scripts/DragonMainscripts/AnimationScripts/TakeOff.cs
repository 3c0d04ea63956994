using UnityEngine;

public class TakeOff : StateMachineBehaviour
{

    /// <summary>
    /// Clears the other movement flags on entry. "takeoff" and "landing" keep their values.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("walk", false);
        animator.SetBool("fly", false);
        animator.SetBool("firebreath", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("landattack", false);
        animator.SetBool("idle", false);
    }
}
