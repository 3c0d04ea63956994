/*
 * Turns this object horizontally toward the Player-tagged object every frame, at rotateSpeed.
 */
using UnityEngine;

public class LookTowardsPlayer : MonoBehaviour
{
    public float rotateSpeed = 2f;

    private Transform player;

    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
    }

    void Update()
    {
        UtilityFunctions.lookAtTargetHorizontal(transform, player, rotateSpeed);
    }
}
