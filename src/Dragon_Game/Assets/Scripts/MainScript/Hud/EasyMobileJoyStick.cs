/*
 * Holds two behaviours: a joystick and a pickup helper. The joystick turns a mouse or touch drag
 * that starts in the lower-left screen area into a vector of length at most 1. It sets position
 * while the drag lasts and zeroes it on release. The pickup helper releases CollideGameObject into
 * physics and damages it.
 */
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


	
    /// <summary>
    /// Unparents CollideGameObject, frees the parent body's constraints and turns on gravity, makes
    /// its own body non-kinematic, and applies fireball damage.
    /// </summary>
    void InvokeMethod()
    {
        CollideGameObject.transform.parent = null;
        CollideGameObject.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.None;
        CollideGameObject.GetComponentInParent<Rigidbody>().useGravity = true;
        CollideGameObject.GetComponent<Rigidbody>().isKinematic = false;
        CollideGameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
    }
}

public class EasyMobileJoystick : MonoBehaviour
{
    [HideInInspector]
    public bool enableJoyStick = true;

    // -1..1 on each axis while a drag that started on the joystick's area goes on
    [HideInInspector]
    public Vector2 position;

    // drag length in pixels for a full position
    public float radius = 100f;

    private Vector2 dragStart;
    private bool isDragging;

    void Update()
    {
        if (!enableJoyStick)
            return;
        Vector2 pointer = Input.mousePosition;
        // The area starts 20 px in from the bottom-left corner and spans a quarter of the screen
        // plus 50 px each way. On 1920x1080 that is x 20..550 and y 20..340.
        Rect area = new Rect(20, 20, (Screen.width / 4) + 50, (Screen.height / 4) + 50);
        if (Input.GetMouseButtonDown(0) && area.Contains(pointer))
        {
            isDragging = true;
            dragStart = pointer;
        }
        if (isDragging && Input.GetMouseButton(0))
        {
            // The offset is divided by radius: a drag 50 px right with radius 100 gives (0.5, 0).
            // Longer drags are cut to length 1 and keep their direction.
            position = (pointer - dragStart) / radius;
            if (position.magnitude > 1f)
                position = position.normalized;
        }
        else if (isDragging)
        {
            isDragging = false;
            position = Vector2.zero;
        }
    }
}
