/*
 * Static helpers for rotation math and linear range mapping. The two look-at methods build a
 * rotation facing the target and drop roll, or both roll and pitch. They then ease the transform
 * toward that rotation by a frame-scaled slerp, so callers invoke them once per frame.
 */
using UnityEngine;

public class UtilityFunctions : MonoBehaviour
{

    /// <summary>
    /// Unity reports each euler angle in 0..360, so raw differences fall in -360..360; each axis is
    /// wrapped once into -180..180, e.g. y 350 to 10 gives -340, then 20.
    /// </summary>
    public static Vector3 eulerAnglesBetween(Quaternion from, Quaternion to)
    {
        Vector3 v = to.eulerAngles - from.eulerAngles;
        if (v.x > 180)
            v.x -= 360;
        else if (v.x < -180)
            v.x += 360;
        if (v.y > 180)
            v.y -= 360;
        else if (v.y < -180)
            v.y += 360;
        if (v.z > 180)
            v.z -= 360;
        else if (v.z < -180)
            v.z += 360;
        return v;
    }

    public static float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
    {
        float OldRange = (OldMax - OldMin);
        float NewRange = (NewMax - NewMin);
        // Linear mapping without clamping, e.g. scale(0, 10, 0, 100, 5) is 50 and an OldValue of
        // 15 gives 150.
        float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
        return NewValue;
    }

    public static void lookAtTarget(Transform obj, Transform target, float rotateSpeed)
    {
        Quaternion q = Quaternion.LookRotation(target.position - obj.position);
        // Zeroing z removes roll so the object never tilts sideways while turning.
        q = Quaternion.Euler(q.eulerAngles.x, q.eulerAngles.y, 0);
        // Slerp clamps its factor to 1, so a large rotateSpeed or frame time snaps straight to the
        // target.
        obj.rotation = Quaternion.Slerp(obj.rotation, q, Time.deltaTime * rotateSpeed);
    }

    public static void lookAtTargetHorizontal(Transform obj, Transform target, float rotateSpeed)
    {
        Quaternion q = Quaternion.LookRotation(target.position - obj.position);
        // Only yaw is kept, so the object turns about the vertical axis and stays level.
        q = Quaternion.Euler(0, q.eulerAngles.y, 0);
        obj.rotation = Quaternion.Slerp(obj.rotation, q, Time.deltaTime * rotateSpeed);
    }

}
