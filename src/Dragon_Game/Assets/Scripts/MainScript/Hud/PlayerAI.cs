/*
 * Hands the player over to its RAIN AI rig for a pickup. PickUp turns off tap, attack and dragon
 * control, starts the rig with PlayerAIPickUp's targetObject stored as "Target", and stops the AI
 * under the target's parent. targetObject must be set before PickUp is called.
 */
using UnityEngine;
using RAIN.Core;

public class PlayerAI : MonoBehaviour
{
    AIRig rig;
    PlayerAIPickUp pickUp;
    EventHandler handler;

    void Start()
    {
        rig = GetComponentInChildren<AIRig>();
        pickUp = GetComponentInChildren<PlayerAIPickUp>();
        handler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    public void PickUp()
    {
        GetComponent<TapControl>().enabled = false;
        GetComponent<AttackController>().enabled = false;
        GetComponent<DragonController>().enabled = false;
        rig.AI.IsActive = true;
        rig.AI.WorkingMemory.SetItem<GameObject>("Target", pickUp.targetObject);
        pickUp.targetObject.transform.parent.GetComponentInChildren<AIRig>().AI.IsActive = false;
    }
}
