using UnityEngine;

public class NPCQuest : NPC
{
    protected bool isMove;
    private Vector3 rotationAngle;

    private float casualMoveSpeed;  // Speed and wait interval can be customized through Unity editor

    public void setParameters(float moveSpeed, float walkInterval)
    {
        casualMoveSpeed = moveSpeed;
        rotationAngle.Set(0, 0.5f, 0);
        InvokeRepeating("changeMoveStatus", walkInterval, walkInterval);
        isMove = true;
    }

    public override void navigate()
    {
        if (isMove)
        {
            if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
                NPCAnim.locomotionAnimation();
            NPCTransform.Translate(0, 0, casualMoveSpeed * Time.deltaTime);
        }
        else
        {
            if (!NPCAnim.currentAnimationEquals("IsIdle"))
                NPCAnim.idleAnimation();
        }
    }

    public virtual void giveChallenge(int areaID)
    {

    }

    public virtual void acceptChallenge(string obj)
    {

    }

    /* checks if NPC is moving and status gets reversed after a certain time interval */
    public void changeMoveStatus()
    {
        isMove = !isMove;
        if (isMove.Equals(true))
            iTween.RotateBy(NPCObject, rotationAngle, 1f);
    }
}
