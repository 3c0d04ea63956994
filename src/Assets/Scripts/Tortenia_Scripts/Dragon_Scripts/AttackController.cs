/*
 * Holds Inspector-assigned references to a mouth transform and a fireball prefab; its per-frame
 * Update currently performs no work.
 */
using UnityEngine;
using RAIN.Motion;
using RAIN.Entities;
using RAIN.Navigation;
using RAIN.Core;
using RAIN.Representation;
using RAIN.Minds;
using Pathfinding;

public class AttackController: MonoBehaviour
{

    public Transform dragonMouthPosition;
    public GameObject FireBall;
    GameObject temp;
    Transform attackPosition;

	void Update ()
	{
   	      

    }

   
}
