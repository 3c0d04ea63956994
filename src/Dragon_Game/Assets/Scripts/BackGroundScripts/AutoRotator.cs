/*
 * Turns the player toward a target yaw while it stays inside wall triggers after the level is
 * complete. Awake reads the player's starting yaw and turns it into a signed offset. OnTriggerStay
 * sets the target from the current yaw plus or minus that offset and raises OuterTrigger. Update
 * eases the rotation toward the target while the flag is up, and OnTriggerExit lowers it.
 */
using UnityEngine;

public class AutoRotator : MonoBehaviour
{
    PlayerController player;
    float PlayerRotation;
    float TargetRotation;
    bool OuterTrigger;


    void Awake()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        PlayerRotation = player.transform.localEulerAngles.y;


        // A starting yaw of 0 gives an offset of -45 and 180 gives 45; any other yaw, say 90, is
        // kept as the offset itself.
        if (PlayerRotation == 0.0f)
            PlayerRotation = -45;

        else if (PlayerRotation == 180)
            PlayerRotation = 45;

        
    }





    void Update()
    {
        if(OuterTrigger){
			
            // Lerp with t = deltaTime * 2 closes a share of the remaining angle each frame, about
            // 3% at 60 fps, so the turn slows as it nears the target.
            player.transform.rotation = Quaternion.Lerp(player.transform.rotation, Quaternion.Euler(0, TargetRotation, 0), Time.deltaTime * 2);

        }
    }

    void OnTriggerStay(Collider collide)
    {
        if (player.LevelComplete)
        {
            if (collide.CompareTag("OuterWall"))
            {
                OuterTrigger = true;
                // The target is recomputed on every physics step from the current yaw, so while
                // the player stays inside the wall trigger the target keeps moving ahead by the
                // offset.
                TargetRotation = player.transform.localEulerAngles.y + PlayerRotation;
            }

            else if (collide.CompareTag("InnerWall"))
            {
                OuterTrigger = true;
                TargetRotation = player.transform.localEulerAngles.y - PlayerRotation;

            }

        }
        
    }

    void OnTriggerExit(Collider collide)
    {
        if (collide.CompareTag("OuterWall") || collide.CompareTag("InnerWall"))
        {
            OuterTrigger = false;

        }
        


    }



}
