/*
 * Applies damage from this particle system's collisions to objects tagged Monster, NormalHuman,
 * WoodenBox or Archer through their EnemyHealthController. It plays a hit effect when the target
 * also has a FireballAfterEffect.
 */
using UnityEngine;

public class LandBreathController : MonoBehaviour
{

    bool isCollided;

    void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag.Equals("Monster") || other.gameObject.tag.Equals("NormalHuman") || other.gameObject.tag.Equals("WoodenBox") || other.gameObject.tag.Equals("Archer"))
        {
            
            // On level 0, wooden boxes take fireball damage instead of land-attack damage.
            if(other.gameObject.tag.Equals("WoodenBox") && UserPrefs.currentLevel == 0)
            {
                other.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
            }
            else
            {
                other.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.LandAttack);
            }

            if (other.GetComponent<FireballAfterEffect>())
            {
                other.GetComponent<FireballAfterEffect>().hitEffect();
            }


        }
    }


}
