/*
 * Drains health while the player stays inside this trigger. The trigger callbacks check the
 * collider's root tag, so any child collider of the player counts, and they set a flag that is
 * mirrored in Variables.isNear; Update spends the timer and damages through the Hud's
 * EventHandler.
 */
using UnityEngine;

public class PlayerDetection : MonoBehaviour
{
    // health taken from the player each interval (the bar is 0..1)
    public float damage = 0.05f;
    public float interval = 1f;

    private EventHandler hud;
    private bool isPlayerInside;
    private float timer;

    void Start()
    {
        hud = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    void OnTriggerStay(Collider other)
    {
        if (other.transform.root.CompareTag("Player"))
        {
            isPlayerInside = true;
            Variables.isNear = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.root.CompareTag("Player"))
        {
            isPlayerInside = false;
            Variables.isNear = false;
        }
    }

    void Update()
    {
        // The timer starts at zero, so the first hit lands on the first frame inside, and then one
        // comes every interval seconds.
        if (isPlayerInside && (timer -= Time.deltaTime) <= 0f)
        {
            timer = interval;
            hud.reduceHealth(damage);
        }
    }
}
