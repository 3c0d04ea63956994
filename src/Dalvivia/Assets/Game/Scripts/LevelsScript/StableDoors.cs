/*
 * Swings a door toward a fixed yaw once openDoor is set, choosing the angle's sign from the
 * player's heading sampled one second after Start. Headings between 50 and 100 or between 200 and
 * 310 degrees leave the door still.
 */
using UnityEngine;

public class StableDoors : MonoBehaviour
{
    public float Angle;

    [HideInInspector]
    public bool openDoor;

    private Transform Player;
    private float PlayerYAngle;

    private void Start()
    {
        Invoke("GetPlayer", 1f);
    }

    private void GetPlayer()
    {
        Player = GameObject.FindWithTag("Player").transform;
        // The heading is read once, so later turns by the player don't change the door's
        // direction.
        PlayerYAngle = Player.localEulerAngles.y;
    }

    private void Update()
    {
        if (openDoor)
        {
            if (PlayerYAngle >= 310f || PlayerYAngle <= 50f)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, Angle, 0), Time.deltaTime * (6));
            }
            else if (PlayerYAngle >= 100f && PlayerYAngle <= 200)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, -Angle, 0), Time.deltaTime * (6));
            }
        }
    }
}
