/*
 * Ally movement modes that share the speeds and turn rate stored by setParameters. navigate
 * wanders by stepping forward and yawing on each call, goAway flees straight ahead, and
 * followPlayer turns toward the player and then advances. Each mode switches to locomotion
 * animation, but only navigate checks useAnimator first.
 */
using UnityEngine;

public class NPCAlly : NPC
{
    /* Moving behaviour parameters */
    private float casualMoveSpeed;
    private float followMoveSpeed; //moveSpeed when chasing dragon
    private float escapeMoveSpeed; //moveSpeed when escaping from dragon
    protected float turnSpeed;
    protected Vector3 turnAngle;    //used for rotating NPC towards ally direction during casual state

    private bool isAnimatorPresent;

    public void setParameters(float casualSpeed, float followSpeed, float escapeSpeed, float turnSpeed)
    {
        casualMoveSpeed = casualSpeed;
        followMoveSpeed = followSpeed;
        escapeMoveSpeed = escapeSpeed;

        this.turnSpeed = turnSpeed;
        turnAngle.Set(0, 30, 0);
    }

    public override void navigate()
    {
        if (isAnimatorPresent && !NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }
        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
        // Normalized (0,30,0) is (0,1,0), so each call yaws by turnSpeed degrees, for example 2
        // degrees with turnSpeed 2, unscaled by deltaTime.
        NPCRigidbody.MoveRotation(NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
    }

    public void goAway()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
            NPCAnim.locomotionAnimation();

        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * escapeMoveSpeed);
    }

    public void followPlayer()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
            NPCAnim.locomotionAnimation();

        // Turns first so that the move below follows the updated forward direction.
        UtilityFunctions.lookAtTarget(NPCTransform, playerTransform, turnSpeed);
        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * followMoveSpeed);
    }

    public void useAnimator(bool toggle)
    {
        isAnimatorPresent = toggle;
    }
}
