/*
 * Base NPC component that caches its own transform, rigidbody and an NPCAnimation wrapper, plus
 * the player's transform, for subclasses to drive. initializeComponents must run before navigate
 * or any animation call, and getPlayer must run before anything reads playerTransform.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    /* NPC descriptors */
    protected GameObject NPCObject;
    protected Transform NPCTransform;
    protected Rigidbody NPCRigidbody;
    protected NPCAnimation NPCAnim;

    /* player and Joystick */
    protected GameObject playerObject;
    protected Transform playerTransform;

    /* common parameters of all NPCs*/
    protected bool isActive;
    
    public virtual void navigate()
    {

    }

    public void initializeComponents()
    {
        NPCObject = gameObject;
        NPCTransform = transform;
        NPCRigidbody = GetComponent<Rigidbody>();

        NPCAnim = new NPCAnimation(GetComponent<Animator>());
        isActive = false;
    }

    public void getPlayer()
    {
        // Needs a scene object tagged Player; if none is found, the next line throws on the null
        // result.
        playerObject = GameObject.FindWithTag("Player");
        
          playerTransform = playerObject.transform;
       
    }

    public NPCAnimation getNPCAnimation()
    {
        return NPCAnim;
    }

    public void setActiveStatus(bool toggle)
    {
        isActive = toggle;
    }
}
