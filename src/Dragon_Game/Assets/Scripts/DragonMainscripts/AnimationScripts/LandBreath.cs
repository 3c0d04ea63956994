/*
 * Scales animator playback for the land-breath state by the selected mount's jump upgrade, then
 * clears seven movement bools. OnStateExit sets speed back to 1 so the states after it play at
 * normal rate.
 */
using UnityEngine;

public class LandBreath : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Constants.HorseIndex == 0)
        {
            // Speed is the jump value / 10 + 1, clamped from 1 up to a cap that falls by 0.2 per
            // index: 2, 1.8, 1.6, 1.4, 1.2. For index 1, a sum of 2.5 is clamped to 1.8. An index
            // outside 0-4 leaves the speed unchanged.
            animator.speed = UserPrefs.Item1Jump / 10 + 1;
            animator.speed = Mathf.Clamp(animator.speed, 1, 2);

        }
        else if (Constants.HorseIndex == 1)
        {
            animator.speed = UserPrefs.Item2Jump / 10 + 1;
            animator.speed = Mathf.Clamp(animator.speed, 1, 1.8f);

        }
        else if (Constants.HorseIndex == 2)
        {
            animator.speed = UserPrefs.Item3Jump / 10 + 1;
            animator.speed = Mathf.Clamp(animator.speed, 1, 1.6f);

        }
        else if (Constants.HorseIndex == 3)
        {
            animator.speed = UserPrefs.Item4Jump / 10 + 1;
            animator.speed = Mathf.Clamp(animator.speed, 1, 1.4f);

        }
        else if (Constants.HorseIndex == 4)
        {
            animator.speed = UserPrefs.Item5Jump / 10 + 1;
            animator.speed = Mathf.Clamp(animator.speed, 1, 1.2f);

        }

        animator.SetBool("walk", false);
        animator.SetBool("fly", false);
        animator.SetBool("firebreath", false);
        animator.SetBool("fly-glide", false);
        animator.SetBool("takeoff", false);
        animator.SetBool("landing", false);
        animator.SetBool("landattack", false);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1;
    }
}
