/*
 * Follows the Player from one of eight preset angles. The wanted point is myDistance behind the
 * player, turned by the preset's angle around the player's heading and raised by its height. The
 * camera eases there and looks at the player, and it stays still while no Player exists. Start
 * reads the setting once, so a change takes effect only after SetCameraAngle runs again.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public float myDistance = 23.5f;
    public float damping = 5f;

    // the 8 camera angles: turn around the player and height above it
    private static readonly float[] angles = { 0f, 0f, 0f, 30f, -30f, 90f, -90f, 180f };
    private static readonly float[] heights = { 8f, 16f, 3f, 8f, 8f, 6f, 6f, 8f };

    private Transform target;
    private int angleIndex;

    void Start()
    {
        SetCameraAngle();
    }

    /// <summary>
    /// Picks one of the 8 presets by UserPrefs.currentCameraControl (1 to 8).
    /// </summary>
    public void SetCameraAngle()
    {
        // A value of 0 or less gives preset 1, and one above 8 gives 8. A value of 4 gives index
        // 3: 30° round at height 8. A value of 8 gives index 7, which puts the camera in front of
        // the player.
        angleIndex = Mathf.Clamp(UserPrefs.currentCameraControl, 1, 8) - 1;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player == null)
                return;
            target = player.transform;
        }
        Vector3 back = Quaternion.Euler(0f, target.eulerAngles.y + angles[angleIndex], 0f) * Vector3.back;
        Vector3 wanted = target.position + back * myDistance + Vector3.up * heights[angleIndex];
        transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
        transform.LookAt(target);
    }
}
