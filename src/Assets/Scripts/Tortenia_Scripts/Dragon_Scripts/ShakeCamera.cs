/*
 * After Shake, jitters the object by random offsets that shrink linearly from shakeAmount to zero
 * over shakeTime seconds.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    public float shakeTime = 0.5f;
    public float shakeAmount = 0.7f;

    private float timer;

    public void Shake()
    {
        timer = shakeTime;
    }

    void LateUpdate()
    {
        if (timer > 0f)
        {
            transform.position += Random.insideUnitSphere * shakeAmount * (timer / shakeTime);
            timer -= Time.deltaTime;
        }
    }
}
