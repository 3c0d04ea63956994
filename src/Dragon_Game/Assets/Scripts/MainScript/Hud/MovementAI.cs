/*
 * Moves a villager forward every frame. While walking, it flips 180 degrees whenever its timer
 * runs out. Once runningMode is set, as Refrences.HumansRunningMode does, it turns smoothly away
 * from the player on the ground plane and runs at runSpeed.
 */
using UnityEngine;

public class MovementAI : MonoBehaviour
{
    public float walkSpeed = 2f;
    public float runSpeed = 6f;
    // a walking villager turns back after this many seconds
    public float walkTime = 5f;

    [HideInInspector]
    public bool runningMode;

    private Transform player;
    private Animator anim;
    private float timer;

    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        timer = walkTime;
    }

    void Update()
    {
        if (runningMode)
        {
            Vector3 away = transform.position - player.position;
            away.y = 0f;
            // Skips LookRotation when the villager is directly above or below the player and the
            // flattened direction is zero.
            if (away != Vector3.zero)
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(away), Time.deltaTime * 3f);
        }
        else if ((timer -= Time.deltaTime) <= 0f)
        {
            timer = walkTime;
            transform.Rotate(0f, 180f, 0f);
        }
        transform.Translate(0f, 0f, (runningMode ? runSpeed : walkSpeed) * Time.deltaTime);
        if (anim != null)
            anim.SetBool(runningMode ? "Run" : "Walk", true);
    }
}
