using UnityEngine;

public class ObjectPickupScript : MonoBehaviour
{

    public Transform DragonPickUpPoint;
    Animator anim;
    GameObject CollideGameObject;

    void Start()
    {
        anim = GetComponent<Animator>();
    }


	
    void InvokeMethod()
    {
        CollideGameObject.transform.parent = null;
        CollideGameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.None;
        CollideGameObject.GetComponentInParent<Rigidbody>().useGravity = true;
        CollideGameObject.GetComponent<Rigidbody>().isKinematic = false;
        CollideGameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
    }
}
