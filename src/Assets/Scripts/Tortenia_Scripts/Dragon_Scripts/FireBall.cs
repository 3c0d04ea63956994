/*
 * Moves a fireball toward a target point each frame and destroys it three seconds after that
 * target is set.
 */
using UnityEngine;

public class FireBall : MonoBehaviour 
{

    Vector3 attackPosition;

    public void applyForceToFireBall(Vector3 movePosition)
    {
        attackPosition = movePosition;
        Destroy(gameObject, 3);
    }

    void Update()
    {
        // Each frame covers deltaTime of the remaining gap, so the ball slows as it nears the
        // target (at 60 fps, about 1/60 per frame); before a target is set, attackPosition is
        // Vector3.zero.
        transform.position = Vector3.Lerp(transform.position, attackPosition, Time.deltaTime * 1);
	}
}
