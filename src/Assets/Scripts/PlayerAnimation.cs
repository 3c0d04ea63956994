/*
 * Wraps the player's Animator with named calls that set bool parameters. IdleAnimation clears Run,
 * Walk and Jump but leaves FastRun and SlowRun as they were. Each of the other calls sets only its
 * own flag and never clears the others.
 */
using UnityEngine;

public class PlayerAnimation
{
    private Animator playerAnim;

    public PlayerAnimation(Animator animator)
    {
        playerAnim = animator;
    }

    public Animator GetAnimator()
    {
        return playerAnim;
    }

    /* get and set current animation value from animator */
    public bool GetCurrentAnimationState(string animationState)
    {
        return playerAnim.GetBool(animationState);
    }

    public float GetAnimationStateFloat(string animationState)
    {
        return playerAnim.GetFloat(animationState);
    }

    /* player's behaviours */
    public void IdleAnimation()
    {
        playerAnim.SetBool("Run", false);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Jump", false);
    }

    public void WalkAnimation()
    {
        playerAnim.SetBool("Walk", true);
    }

    public void RunAnimation()
    {
        playerAnim.SetBool("Run", true);
    }

    public void JumpAnimation()
    {
        playerAnim.SetBool("Jump", true);
    }

    public void FastRunAnimation()
    {
        playerAnim.SetBool("FastRun", true);
    }

    public void SlowRunAnimation()
    {
        playerAnim.SetBool("SlowRun", true);
    }
}
