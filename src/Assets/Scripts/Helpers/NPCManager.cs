/*
 * Activates nearby NPCs once at scene start, switching on their animators unless the collider
 * belongs to a tropical fish group.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour {

    private const float detectionSphereRadius = 150f;
    private const string tropicalFishGroup = "TropicalFishGroup";

    void Start() {

        GameObject player = GameObject.FindWithTag("Player");
        // Only colliders within 150 units of the Player-tagged object are found, so NPCs farther
        // away stay as they were.
        Collider[] hitColliders = Physics.OverlapSphere(player.transform.position, detectionSphereRadius);

        for( int i = 0; i < hitColliders.Length; i++ ) {

            if( hitColliders[i].GetComponent<NPC>() ) {

                hitColliders[i].GetComponent<NPC>().setActiveStatus( true );

                // Name check is a substring match, so any collider whose name contains
                // TropicalFishGroup is activated without its animator.
                if( !hitColliders[i].name.Contains( tropicalFishGroup ) ) {

                    hitColliders[i].GetComponent<NPC>().getNPCAnimation().turnOnAnimator();

                }

            }

        }

    }

}
