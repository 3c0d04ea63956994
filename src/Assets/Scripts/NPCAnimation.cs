/*
 * Wraps an NPC's Animator with named calls that set its parameters. idleAnimation,
 * locomotionAnimation and deathAnimation set IsIdle, IsLocomotion and IsAttack so that at most one
 * of them is true. moveAnimation sets IsMove, clears IsIdle and IsAttack, and leaves IsLocomotion
 * unchanged. attackAnimation fires "IsAttack" as a trigger rather than setting a bool.
 * currentAnimationEquals reads a bool parameter back.
 */
using UnityEngine;

public class NPCAnimation
{
    private Animator NPCAnim;

    public NPCAnimation(Animator animator)
    {
        NPCAnim = animator;
    }

    public void turnOnAnimator()
    {
        NPCAnim.enabled = true;
    }

    public void turnOffAnimator()
    {
        NPCAnim.enabled = false;
    }

    /* get and set current animation value from animator */
    public bool currentAnimationEquals(string animationState)
    {
        return NPCAnim.GetBool(animationState);
    }

    public float currentAnimationBlendEquals(string animationState)
    {
        return NPCAnim.GetFloat(animationState);
    }

    /* idle behaviour */
    public void idleAnimation()
    {
        NPCAnim.SetBool("IsIdle", true);
        NPCAnim.SetBool("IsLocomotion", false);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void locomotionAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsLocomotion", true);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void moveAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsMove", true);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void setLocomotionSpeed(float speed)
    {
        NPCAnim.SetFloat("Speed", speed);
    }

    public void attackAnimation()
    {
        NPCAnim.SetTrigger("IsAttack");
    }

    public void deathAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsLocomotion", false);
        NPCAnim.SetBool("IsAttack", false);
        NPCAnim.SetBool("IsDeath", true);
    }

    private bool isAnimationAvailable(string layerName, string animationName)
    {
        // Turns the layer name into an index and the state name into a hash, then asks whether
        // that layer contains the state.
        return NPCAnim.HasState(NPCAnim.GetLayerIndex(layerName), Animator.StringToHash(animationName));

    }
}
