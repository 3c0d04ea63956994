/*
 * Flips the player's wrong-way flag each time the player enters this trigger. Odd entries (1st,
 * 3rd, ...) clear it and even entries set it, counting from 0 in Start.
 */
using UnityEngine;

public class WrongWay : MonoBehaviour
{
    private int count;
    private PlayerController player;

    private void Start()
    {
        count = 0;
        player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
    }

    private void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            count += 1;
            if (count % 2 == 0)
            {
                player.PlayerOnWrongWay = true;
            }
            else
            {
                player.PlayerOnWrongWay = false;
            }
        }
    }

	
}
