/*
 * Moves a spawned fireball straight at TargetPosition and handles what it hits. Awake finds the
 * manager components and ignores collisions with the player. Start aims the fireball and sets its
 * speed from the selected mount's stamina, and Update moves it forward each frame.
 * OnCollisionEnter applies damage, spawns explosion effects, schedules the fireball's destruction
 * and on some levels sends villagers running. TargetPosition must be set before Start runs, as
 * TapControl does right after Instantiate.
 */
using UnityEngine;

public class FireballObject : MonoBehaviour
{


    [HideInInspector]
    public Vector3 TargetPosition;
    Rigidbody model_rigidbody;

    bool isCollided;
    Vector3 position;
    Quaternion rotation;

    GameOverManager gameOverObj;

    private PreviewingLevels previewingLevels;

    int boxCount;

    Refrences refObj;
    float translateSpeed;

    void Awake()
    {

        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        // Ignoring the player's collider keeps a fireball spawned beside the player from colliding
        // with it.
        Physics.IgnoreCollision(GetComponent<Collider>(), GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>(), true);

        previewingLevels = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();

       
        // This is a first tilt only; Start replaces the rotation once the target is known.
        transform.localEulerAngles = new Vector3(-90, 0, 0);
        model_rigidbody = GetComponent<Rigidbody>();
    }


    void Start()
    {
        gameOverObj = GameObject.FindWithTag("Manager").GetComponent<GameOverManager>();
        //the fireball translate speed is increased by the amount of add on stamina
        position = TargetPosition - transform.position;
        rotation = Quaternion.LookRotation(position);
        transform.rotation = rotation;

        transform.LookAt(TargetPosition);
        // Speed is a base for each mount index plus 5 per stamina level: index 0 with stamina 4
        // gives 70 + 20 = 90 units per second. translateSpeed starts at 0, so an index outside 0-4
        // leaves it at 0.
        if (Constants.HorseIndex == 0)
        {
            translateSpeed += 70 + UserPrefs.Item1Stamina * 5;
        }
        else if (Constants.HorseIndex == 1)
        {
            translateSpeed += 60 + UserPrefs.Item2Stamina * 5;
        }
        else if (Constants.HorseIndex == 2)
        {
            translateSpeed += 50 + UserPrefs.Item3Stamina * 5;
        }
        else if (Constants.HorseIndex == 3)
        {
            translateSpeed += 40 + UserPrefs.Item4Stamina * 5;
        }
        else if (Constants.HorseIndex == 4)
        {
            translateSpeed += 90 + UserPrefs.Item5Stamina * 5;
        }
   
    }



    // Update is called once per frame
    void Update()
    {
        // The transform is moved directly each frame, in units per second along its facing, not
        // through model_rigidbody.
        transform.position += transform.forward * Time.deltaTime * translateSpeed;

    }

		


    void OnCollisionEnter(Collision collision)
    {
        bool destroyObjectFlag = true;
        // If any Monster, Archer, NormalHuman, WoodenBox or Fence-named collider lies within 8
        // units, destruction is delayed to 0.7 s. destroyObjectFlag is then cleared, so the
        // immediate Destroy further down is skipped.
        Collider[] Hitcolliders = Physics.OverlapSphere(transform.position, 8);

        for (int i = 0; i < Hitcolliders.Length; i++)
        {
			
            if (Hitcolliders[i].gameObject.tag.Equals("Monster") || Hitcolliders[i].gameObject.tag.Equals("Archer") || Hitcolliders[i].gameObject.tag.Equals("NormalHuman") || Hitcolliders[i].gameObject.CompareTag("WoodenBox")|| Hitcolliders[i].gameObject.name.Contains("Fence"))
            {
                Destroy(gameObject, .7f);
                destroyObjectFlag = false;
            }
        }


	
        // An AI dragon gets the hit effect and fireball damage and the fireball is destroyed at
        // once. Because this is an else-if, no explosion effects spawn in that case.
        if (collision.gameObject.tag.Equals("AIDragon"))
        {
			
            collision.gameObject.GetComponent<FireballAfterEffect>().hitEffect();
            collision.gameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
            Destroy(gameObject);

        }else if (!isCollided && !collision.gameObject.tag.Equals("Weapon") && !collision.gameObject.name.Contains("FireBallAI"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.EXPLOSIONSOUND);

            isCollided = true;
            Instantiate(Resources.Load("Effects/Explosion"), transform.position, Quaternion.identity);

            GameObject BlackGroundObj = (GameObject)Resources.Load("Effects/BlackGroundEffect");
            Instantiate(BlackGroundObj, transform.position, BlackGroundObj.transform.rotation);


            // Rocks or mountains, walls and houses each add their own effect, which is destroyed
            // after 4 seconds.
            if (collision.gameObject.name.Contains("Rock") || collision.gameObject.CompareTag("mountain"))
            {
                Destroy(Instantiate(Resources.Load("Effects/RockExplosionEffect"), transform.position, Quaternion.identity), 4);
            }
            else if(collision.gameObject.CompareTag("Walls")){

                Destroy(Instantiate(Resources.Load("Effects/WallExplosionEffect"), transform.position, Quaternion.identity), 4);
            }

            else if(collision.gameObject.CompareTag("House")){
                Destroy(Instantiate(Resources.Load("Effects/HouseExplosionEffect"), transform.position, Quaternion.identity), 4);
            }

			
            
        }


		


	
        if (collision.gameObject.tag.Equals("Monster") || collision.gameObject.tag.Equals("Archer") || collision.gameObject.tag.Equals("NormalHuman") || collision.gameObject.CompareTag("WoodenBox"))
        {
            // Ignoring this collider for the rest of the delayed lifetime means the same target is
            // not hit again by this fireball.
            Physics.IgnoreCollision(GetComponent<Collider>(), collision.collider);


            collision.gameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);

        }


        // Humans, archers and monsters cut the lifetime to 0.2 s.
        if (collision.gameObject.tag.Equals("Monster") || collision.gameObject.tag.Equals("Archer") || collision.gameObject.tag.Equals("NormalHuman"))
        {
			
            Destroy(gameObject, .2f);
        }


        // This is still true only when the overlap sphere found none of the listed targets, and
        // then the fireball is removed this frame.
        if (destroyObjectFlag)
        {
            Destroy(gameObject);
        }

        // Villagers start running on a CastleGround hit (levels 8 or 17, or free mode) or a ground
        // hit (level 2 in any mode, or level 3 in career mode). RunningModeVillagers on
        // PreviewingLevels makes this happen only once, even across later fireballs.
        if (collision.gameObject.CompareTag("CastleGround") && !previewingLevels.RunningModeVillagers && (UserPrefs.currentLevel == 8 || UserPrefs.currentLevel == 17 || Variables.currentModeType == Variables.ModeType.FREEMODE))
        {
            previewingLevels.RunningModeVillagers = true;

            refObj.HumansRunningMode();
        }
        else if (collision.gameObject.CompareTag("ground") && !previewingLevels.RunningModeVillagers && (UserPrefs.currentLevel == 2 || (UserPrefs.currentLevel == 3 && Variables.currentModeType == Variables.ModeType.CAREERMODE)))
        {
            previewingLevels.RunningModeVillagers = true;

            refObj.HumansRunningMode();
        }

		




    }






    void Complete()
    {

    }




}
