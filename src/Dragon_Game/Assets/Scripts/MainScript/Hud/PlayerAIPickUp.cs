/*
 * Keeps, as targetObject, the DragonPickUpTrigger child of the last NormalHuman staying in this
 * trigger; PlayerAI.PickUp reads it.
 */
using UnityEngine;

public class PlayerAIPickUp : MonoBehaviour
{

    EventHandler handler;
    [HideInInspector]
    public GameObject targetObject;

    void Start()
    {
        handler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    void Update()
    {
    }


    void OnTriggerStay(Collider collide)
    {
        if (collide.gameObject.CompareTag("NormalHuman"))
        {
            targetObject = collide.gameObject.transform.FindChild("DragonPickUpTrigger").gameObject;

        }
    }
}
