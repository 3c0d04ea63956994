/*
 * Flies and walks a player dragon through Rigidbody forces. Update turns joystick and Lift-axis
 * input into steering intent (hMove) and lift strength (FlyForce), and runs career-mode tutorial
 * steps. FixedUpdate then applies these through LiftProcess, MoveProcess, TiltProcess and the
 * camera distance. Trigger callbacks on ground, mountain and water switch the isFlying, isLanding
 * and IsOnGround flags, and Animate maps those flags plus velocity to a state on
 * DragonAnimationController. Setting isGrabbingTarget starts a grab: FixedUpdate steers onto
 * targetToGrab, slows time and plays the fly attack when close, then switches to
 * isAttackingTarget, which ThrowHuman's delayed RevertAttackMode ends.
 */
using UnityEngine;
using Pathfinding;
using UnityStandardAssets.CrossPlatformInput;
using UI;

public class DragonController : MonoBehaviour
{
    # region Private Variables

    [SerializeField]
    int dragonID;

    public float TurnForce = 3.0f;
    public float ForwardForce = 10.0f;
    public float ForwardTiltForce = 20.0f;
    public float TurnTiltForce = 30.0f;
    public float EffectiveHeight = 140.0f;
    public float turnTiltForcePercent = 1.5f;
    public float turnForcePercent = 1.3f;
    public float GlideChangeValue = 0.01f;
    public float UpperForce = 100.0f;
    public float LowerForce = -10.0f;
    public float middleForce = 30.0f;

    /// <summary>
    /// Steering intent built up in Update. x is bank and turn, clamped to -1..1. y is forward
    /// thrust, clamped to -2..1, and negative values push backwards.
    /// </summary>
    Vector2 hMove = Vector2.zero;
    /// <summary>
    /// Smoothed pitch and roll angles that TiltProcess eases toward hMove each physics step.
    /// </summary>
    Vector2 hTilt = Vector2.zero;

    public float speed = 10.0f;
    public float rotateSpeed = 3.0f;

    float tutorialTimer = 1;
	#endregion Private Variables
	#region public Variables

    public bool IsFlying
    {
        get { return isFlying; }
    }
    public bool IsLanding
    {
        get { return isLanding; }
    }

    public Rigidbody DragonModel;

    public DragonAnimationController ModelAnimationController;
    CharacterController controller;
    private Collider[] enemyCollider;

    public Collider flyCollider;
    GameOverManager gameOverManager;
    EventHandler eventhandler;

    PreviewingLevels previewingLevels;
    /// <summary>
    /// Lift per unit of mass before LiftProcess fades it with height. The Lift axis raises it,
    /// descend input lowers it toward LowerForce, and landing, water, grabbing and Start set it to
    /// fixed values.
    /// </summary>
    public float FlyForce;
    float hTurn ;
    public bool isDead ;

    EasyMobileJoystick joystick;
    SmoothFollow follow;
    TapControl tapControl;

    Refrences refObj;
    public float topWalkSpeed;

    bool isFlying;
    bool isLanding;
    [HideInInspector]
    public bool IsOnGround;

    Vector3 MoveVelocity;
    float walkSpeed;

    /// <summary>
    /// One-shot guard shared by the level 0 joystick tutorial step and the level 1 landing step.
    /// </summary>
    bool JustOnceForTutorial;

    bool justForOnceTimerTutorial;

    /// <summary>
    /// While set, Update nudges FlyForce to hold the height recorded in stable_yPos.
    /// </summary>
    bool isStable;

    float stable_yPos;
 
    # endregion public Variables

    public Transform claw;
    [HideInInspector]
    public bool isGrabbingTarget;
    [HideInInspector]
    public Transform targetToGrab;
    bool isAttackingTarget;
    bool isAttackAnimationPlayed;
    /// <summary>
    /// Set on reaching EffectiveHeight. While set, LiftProcess sinks the dragon instead of lifting
    /// it, until UndoLock runs.
    /// </summary>
    bool isLocked;

    void Awake()
    {
        tapControl = GetComponent<TapControl>();

		// On the first career level tap control starts off. ShowTapToFirePopup turns it back on
		// after the joystick tutorial step.
		if (Variables.currentModeType == Variables.ModeType.CAREERMODE && UserPrefs.currentLevel == 0) 
		{
			tapControl.enabled = false;
		}
    }

    void Start()
    {
		// Free mode is treated as level 4, so checks gated on levels 0, 1 and 2 do not apply
		// there, such as the level 0 block on side turns.
		if (Variables.currentModeType == Variables.ModeType.FREEMODE) 
		{
			UserPrefs.currentLevel = 4;
		}
        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        gameOverManager = GameObject.FindWithTag("Manager").GetComponent<GameOverManager>();
        follow = Camera.main.GetComponent<SmoothFollow>();
        joystick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();

        // The dragon starts airborne with FlyForce 60, and Animate picks its first animation from
        // that.
        isFlying = true;
        isLanding = false;

        FlyForce = 60;
        Animate();

        controller = GetComponent<CharacterController>();
        eventhandler = GameObject.FindGameObjectWithTag("Hud").GetComponent<EventHandler>();
        previewingLevels = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
		if (UserPrefs.currentLevel == 2 && Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE))
        {
            previewingLevels.pointingArrow3.enabled = true;
        }
        

    }

    /// <summary>
    /// Runs 3 seconds after the first strong forward push on level 0. It hides the joystick popup,
    /// zeroes and disables the joystick so it stops steering, then shows the tap-to-fire prompt.
    /// </summary>
    void DisableJoystickCallout()
    {
        previewingLevels.JoystickPopup.SetActive(false);
        justForOnceTimerTutorial =true;
        previewingLevels.joystickBackground.enabled = false;
        previewingLevels.joystickCursor.enabled = false;
        joystick.position.y = 0;
        joystick.position.x = 0;
        previewingLevels.Joystick.GetComponent<EasyMobileJoystick>().enabled = false;
        ShowTapToFirePopup();


    }

	void Update()
	{

		// During the grab approach and the attack, FixedUpdate drives movement and input is
		// ignored. A grab also pins FlyForce at 12.
		if (isAttackingTarget) 
		{
			return;
		}
			
        if (isGrabbingTarget)
        {
            FlyForce = 12;
            return;
        }
        #region Tilt Forces

        // These defaults pull hMove back toward zero by one frame's deltaTime when no stick input
        // overrides them. For example, hMove.y of 0.5 drops by deltaTime each frame until it
        // crosses zero.
        float forwardTilt = 0.0f;
        float sideTilt = 0.0f;

        if (hMove.y > 0)
            forwardTilt = -Time.deltaTime;
        else if (hMove.y < 0)
            forwardTilt = Time.deltaTime;

        if (hMove.x > 0)
            sideTilt = -Time.deltaTime;
        else if (hMove.x < 0)
            sideTilt = Time.deltaTime;

        #endregion Tilt Forces

        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            // Any vertical stick movement past 0.1 requests fly or walk, depending on whether the
            // dragon is airborne.
            if (joystick.position.y > 0.1f || joystick.position.y < -0.1f)
            {
                if (isFlying)
                {
                    ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.fly;
                }
                else
                {
                    ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.walk;
                }
                ModelAnimationController.ChangeAnimation();
            }

            // The first forward push past 0.4 on level 0 logs the tutorial event once and
            // schedules DisableJoystickCallout.
            if (joystick.position.y > 0.4f && !JustOnceForTutorial && UserPrefs.currentLevel.Equals(0))
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Joystick");

                JustOnceForTutorial = true;
                Invoke("DisableJoystickCallout", 3f);

            }
            if (joystick.position.y > 0.3f && UserPrefs.currentLevel.Equals(0))
            {

                tutorialTimer -= Time.deltaTime;


            }

			// The first frame on the ground in level 1 logs the landing, enables tap control and
			// sets the global isLevelTwoGround flag.
			if (UserPrefs.currentLevel.Equals(1) && IsOnGround && !JustOnceForTutorial)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Landed");
                previewingLevels.tapControl.enabled = true;
                JustOnceForTutorial = true;
                Variables.isLevelTwoGround = true;


            }

            // isNear is cleared here, so the fire-breath popup is scheduled once each time the
            // flag is raised.
            if (Variables.isNear && UserPrefs.currentLevel.Equals(1))
            {
                Variables.isNear = false;


				Invoke ("SetActivePopUp", 1);

            }


        }

        #region LiftForce

        // Holding lift adds 2 per frame while FlyForce is below UpperForce, so it can overshoot by
        // up to 2 (99 becomes 101). Holding descend subtracts 1 per frame down to LowerForce and
        // is ignored once landed. Either input cancels hover holding.
        if (CrossPlatformInputManager.GetAxis("Lift") > 0.5)
        {
            isStable = false;
            if (FlyForce < UpperForce)
            {
                FlyForce += 2;
            }
            isFlying = true;
            isLanding = false;
        }
        else if (CrossPlatformInputManager.GetAxis("Lift") < -0.5 && !isLanding)
        {
            isStable = false;
            FlyForce--;

            if (FlyForce < LowerForce)
            {
                FlyForce = LowerForce;
            }
        }

        #endregion LiftForce

        #region UPDownTilt


        // In the air a forward push replaces the decay, so hMove.y grows by deltaTime per frame. A
        // backward push shrinks it ten times more slowly.
        if (joystick.position.y > 0.5f)
        {
            if (!isLanding)
            {
                forwardTilt = Time.deltaTime;
            }
            else
            {
                Move(Vector3.forward, Vector3.zero, new Vector3(transform.forward.x * topWalkSpeed, DragonModel.velocity.y, (transform.forward.z) * topWalkSpeed));
            }
        }
        if (joystick.position.y < -0.5f)
        {
            if (!isLanding)
            {
                forwardTilt = -Time.deltaTime * 0.1f;
            }
            else
            {
                Move(Vector3.back, Vector3.zero, new Vector3(transform.forward.x * topWalkSpeed, DragonModel.velocity.y, (transform.forward.z) * topWalkSpeed));
            }
        }

        #endregion UPDownTilt

        #region SideTurns

        // Turning is blocked on level 0. Pushing sideways while also pushing forward banks through
        // hMove.x at twice the decay rate. Without forward input the dragon yaws directly with
        // torque (turnForcePercent - abs(hMove.y)) * mass, e.g. (1.3 - 0.3) * mass = 1.0 * mass.
        if (joystick.position.x > 0.5f && UserPrefs.currentLevel != 0)
        {
            if (joystick.position.y > 0.0f && !isLanding)
            {
                sideTilt = Time.deltaTime * 2;
            }
            else if (isLanding)
            {
                Move(Vector3.zero, Vector3.up, new Vector3(0f, 0f, 0f));
            }
            else
            {
                float yForce = ((turnForcePercent - Mathf.Abs(hMove.y)) * DragonModel.mass);
                DragonModel.AddRelativeTorque(0, yForce, 0);
            }
        }
        if (joystick.position.x < -0.5f && UserPrefs.currentLevel != 0)
        {
            if (joystick.position.y > 0.0f && !isLanding)
            {
                sideTilt = -Time.deltaTime * 2;
            }
            else if (isLanding)
            {
                Move(Vector3.zero, Vector3.down, new Vector3(0f, 0f, 0f));
            }
            else
            {
                float yForce = -((turnForcePercent - Mathf.Abs(hMove.y)) * DragonModel.mass);
                DragonModel.AddRelativeTorque(0, yForce, 0);
            }
        }
        #endregion SideTurns

        #region Reducing Height
        // stable_yPos is the height stored at the end of the previous frame. Rising above it
        // lowers FlyForce by 1, and anything else raises it by 0.25, which damps vertical drift.
        if (isStable)
        {
            if (stable_yPos < transform.position.y)
                FlyForce -= 1;
            else
                FlyForce += 0.25f;
        }

        hMove.x += sideTilt;
        hMove.x = Mathf.Clamp(hMove.x, -1, 1);

        hMove.y += forwardTilt;
        hMove.y = Mathf.Clamp(hMove.y, -2, 1);
     
        if (!isAttackingTarget && !isGrabbingTarget)
            constantFlyForce();

        #endregion Reducing Height

        // Animate resets and reselects the animation every frame. It overrides the fly or walk
        // choice made above whenever one of its branches matches.
        Animate();
        if (isStable)
            stable_yPos = transform.position.y;

    }

    void  SetActivePopUp()
    {
        previewingLevels.fireBreathPopup.SetActive(true);
    }

    void ShowTapToFirePopup()
    {
        previewingLevels.TapToFirePopup.SetActive(true);
        tapControl.enabled = true;
        previewingLevels.pointingArrow.enabled = true;
        previewingLevels.pointingArrow1.enabled = true;
        previewingLevels.pointingArrow2.enabled = true;

    }

    /// <summary>
    /// Holding the Lift axis fully down while airborne turns on hover holding. Once landed,
    /// FlyForce is zeroed so LiftProcess adds no lift on the ground.
    /// </summary>
    void constantFlyForce()
    {
        if (CrossPlatformInputManager.GetAxis("Lift") == -1 && isFlying && !isLanding)
        {
            if (!isStable)
                isStable = true;
        }
        else if (!isFlying && isLanding)
        {
            FlyForce = 0;
        }
    }

	/// <summary>
	/// Only the first RayTrigger collider within 8 units is grabbed, through its parent's
	/// EnemyHealthController, and attack mode ends half a second later. With no match, nothing is
	/// scheduled here.
	/// </summary>
	public void ThrowHuman()
	{
		Collider[] enemyCollider = Physics.OverlapSphere (transform.position, 8f);
		for (int i = 0; i < enemyCollider.Length; i++) 
		{
			if (enemyCollider [i].CompareTag ("RayTrigger")) 
			{
				enemyCollider [i].transform.parent.GetComponent<EnemyHealthController> ().BeGrabbedByDragon ();
				Invoke ("RevertAttackMode", 0.5f);
				break;
			}
		}
	}

    void ResetStat()
    {

    }

    void RevertAttackMode()
    {
        // Restores normal time, undoing the 0.6 slow-down applied when the grab came within 20
        // units.
        isAttackingTarget = false;
		Time.timeScale = 1;


    }

    void FixedUpdate()
    {

        // After quitting free mode only lift is applied, with no steering, tilt or camera updates.
        if (Variables.isFreeModeQuit) {
            LiftProcess();
            return;
        }
            

        if (isGrabbingTarget)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so the dragon closes on the
            // target at 30 units per second while turning to face it.
            transform.position = Vector3.MoveTowards(transform.position, targetToGrab.position, Time.deltaTime * 30);
            UtilityFunctions.lookAtTarget(transform, targetToGrab, 10);
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.fly;
            ModelAnimationController.ChangeAnimation();
            // Runs once inside 20 units: slows time to 0.6, clears the movement bools, plays the
            // fly attack and resets the camera. Inside 8 units the grab becomes the attack phase,
            // and the next grab can play the attack again.
            if (Vector3.Distance(transform.position, targetToGrab.position) < 20f&!isAttackAnimationPlayed)
            {
                isAttackAnimationPlayed = true;
				Time.timeScale = 0.6f;

                ModelAnimationController.resetAllstates();
                ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.flyattack;
                ModelAnimationController.ChangeAnimation();
                SingletonForScripts<CameraPositionController>.Instance.ResetCamera();
            }
            if (Vector3.Distance(transform.position, targetToGrab.position) < 8f)
            {

                isGrabbingTarget = false;
                isAttackingTarget = true;
                isAttackAnimationPlayed = false;
            }
            return;
        }

        // The attack phase keeps normal flight physics and pitches the transform by dragonID. IDs
        // 0 to 2 turn at 7.5 degrees per second, IDs 3 and 4 at 8.5, and other IDs not at all. The
        // block below returns for this case, so physics runs once per step.
        if (isAttackingTarget)
        {
            LiftProcess();
            MoveProcess();
            TiltProcess();
            CameraFarAndAway();

            if (dragonID.Equals(0) || dragonID.Equals(1) || dragonID.Equals(2))
            {
                transform.Rotate(-7.5f * Time.deltaTime, 0, 0);
            }
            else if (dragonID.Equals(3) || dragonID.Equals(4))
            {
                transform.Rotate(-8.5f * Time.deltaTime, 0, 0);

            }
        }

        if (!isDead)
        {
            if (isGrabbingTarget || isAttackingTarget)
            {
                return;
            }

            // Ground walking runs only when the dragon is landed and the landBreath bool is not
            // set.
            if (!isFlying && isLanding && !ModelAnimationController.DragonAnimatior.GetBool("landBreath"))
            {
                characterWalk();
            }

            LiftProcess();
            MoveProcess();
            TiltProcess();
            CameraFarAndAway();
        }
    }



    void OnTriggerEnter(Collider other)
    {
        // Triggers are ignored during the grab approach and attack, so terrain cannot interrupt
        // them.
        if (isGrabbingTarget)
        {
            return;
        }

        if (isAttackingTarget)
        {
            return;
        }
        if (other.gameObject.tag == "ground" || other.gameObject.tag == "CastleGround")
        {
            if (isFlying)
            {
                // A dragon falling after flyingDeath plays fallToGround on reaching the ground
                // instead of landing.
                if (ModelAnimationController.DragonAnimatior.GetBool("flyingDeath"))
                {
                    ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.fallToGround;
                    ModelAnimationController.ChangeAnimation();
                }
                else
                {
                    // For a normal landing, the ground flags are set and all motion stops before
                    // the animation is picked.
                    IsOnGround = true;
                    isFlying = false;
                    isLanding = true;
                    DragonModel.velocity = Vector3.zero;
                    transform.Rotate(Vector3.zero);
                    Animate();
                }


            }
        }
        // Mountains set the landed flags without marking IsOnGround.
        if (other.gameObject.tag == "mountain")
        {
            isFlying = false;
            isLanding = true;
        }

        // Water never counts as ground: the dragon is pushed back into flight with FlyForce 20.
        if (other.gameObject.tag == "Water")
        {
            isFlying = true;
            isLanding = false;
            IsOnGround = false;
            FlyForce = 20;
            Animate();
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "ground" || other.gameObject.tag == "CastleGround")
        {
            IsOnGround = false;
        }

        // Leaving a mountain or water returns the dragon to flight with FlyForce 20.
        if (other.gameObject.tag == "mountain" || other.gameObject.tag == "Water")
        {
            isFlying = true;
            isLanding = false;
            IsOnGround = false;
            FlyForce = 20;
            Animate();
        }
    }

    public void GroundAttack()
    {
        // Applies FireBall damage to every Monster, NormalHuman and Archer collider within 10
        // units of a point one unit ahead of the dragon.
        Collider[] enemyCollider = Physics.OverlapSphere(transform.position + transform.forward, 10f);
        for (int i = 0; i < enemyCollider.Length; i++)
        {
            if (enemyCollider[i].CompareTag("Monster"))
            {
                enemyCollider[i].gameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
            }
            else if (enemyCollider[i].CompareTag("NormalHuman"))
            {
                enemyCollider[i].gameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
            }
            else if (enemyCollider[i].CompareTag("Archer"))
            {
                enemyCollider[i].gameObject.GetComponent<EnemyHealthController>().reduceHealth(Variables.DamageType.FireBall);
            }
        }

    }

    void checkEnemy()
    {
        // FindGameObjectsWithTag returns only active objects, so this hides the markers now shown.
        // It then re-enables the TargetPrefab child of each enemy within 60 units.
        GameObject[] targetsSet = GameObject.FindGameObjectsWithTag("target");
        foreach (GameObject target in targetsSet)
        {
            target.SetActive(false);
        }
        enemyCollider = Physics.OverlapSphere(gameObject.transform.position, 60);
        foreach (Collider c in enemyCollider)
        {
            if (c.tag == "enemy" && c.transform.FindChild("TargetPrefab"))
            {
                c.transform.FindChild("TargetPrefab").gameObject.SetActive(true);
            }
        }

    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Draws the same 60-unit radius that checkEnemy searches.
        Gizmos.DrawWireSphere(transform.position, 60);
    }

    void Move(Vector3 forceDirection, Vector3 angleDirection, Vector3 velocity)
    {
    }


    void characterWalk()
    {
        // Yaws by joystick x times rotateSpeed degrees per physics step. It pushes forward with
        // speed * y * ForwardForce * mass / 8, so full forward stick with the defaults gives 10 *
        // 10 / 8 = 12.5 * mass.
        transform.Rotate(0f, joystick.position.x * rotateSpeed, 0f);
        float verticalAxis = speed * joystick.position.y;
        DragonModel.AddRelativeForce(Vector3.forward * verticalAxis * ForwardForce * DragonModel.mass /8);
    }

    void MoveProcess()
    {
        // Turning weakens as forward thrust grows: turnForce blends from hMove.x toward hMove.x *
        // (turnTiltForcePercent - abs(hMove.y)) by hMove.y. With the defaults and hMove.x of 1,
        // hMove.y of 1 gives 1 * 0.5 * 3 = 1.5, while hMove.y of 0 or below gives the full 3.
        // hTurn then eases toward this value so torque changes gradually.
        float turnForce = TurnForce * Mathf.Lerp(hMove.x, hMove.x * (turnTiltForcePercent - Mathf.Abs(hMove.y)), Mathf.Max(0, hMove.y));
        hTurn = Mathf.Lerp(hTurn, turnForce, Time.fixedDeltaTime * TurnForce);
        DragonModel.AddRelativeTorque(0, hTurn* DragonModel.mass * 0.5f, 0);

        // Forward thrust scales with hMove.y, and negative values down to -2 push backwards.
        DragonModel.AddRelativeForce(Vector3.forward * hMove.y * ForwardForce * DragonModel.mass);
       

    }

    void LiftProcess()
    {
        // prevention is 1 at height 0 and falls linearly to 0 at EffectiveHeight, so lift fades
        // with altitude. At y of 70 with a limit of 140, a FlyForce of 60 gives 30 * mass.
        float prevention = 1 - Mathf.Clamp(DragonModel.transform.position.y / EffectiveHeight, 0, 1);
        // At or above EffectiveHeight the dragon is locked for 2 seconds and sinks 5 units per
        // second with no lift.
        if (prevention == 0)
        {
            isLocked = true;
            Invoke("UndoLock", 2);
        }
        if(isLocked)
        {
            transform.Translate(0, -5f * Time.deltaTime, 0);
            return;
        }
        prevention = Mathf.Lerp(0, FlyForce, prevention) * DragonModel.mass;
        DragonModel.AddRelativeForce(Vector3.up * prevention);
    }

    void UndoLock()
    {
        isLocked = false;
    }

    void TiltProcess()
    {
        // Eases toward hMove.x * TurnTiltForce degrees of roll and hMove.y * ForwardTiltForce
        // degrees of pitch, e.g. up to 20 degrees of pitch at full forward. Yaw is kept from the
        // current rotation.
        hTilt.x = Mathf.Lerp(hTilt.x , hMove.x * TurnTiltForce, Time.deltaTime);
        hTilt.y = Mathf.Lerp(hTilt.y, hMove.y * ForwardTiltForce, Time.deltaTime);

        DragonModel.transform.localRotation = Quaternion.Euler(hTilt.y, DragonModel.transform.localEulerAngles.y, -hTilt.x);
    }

    void Animate()
    {
        // Clears the movement bools, then picks the first matching state. Any FlyForce above zero
        // while airborne selects takeoff. If no branch matches, ChangeAnimation reapplies the
        // previously chosen state.
        ModelAnimationController.resetAllstates();
        if (DragonModel.velocity.magnitude >= 1 && DragonModel.velocity.magnitude < GlideChangeValue && isFlying && CrossPlatformInputManager.GetAxis("Lift") >= 0)
        {
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.fly;
        }
        else if (isFlying && FlyForce > 0 && !isLanding)
        {
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.takeoff;
        }
        else if (!isFlying && DragonModel.velocity.magnitude < 0.25f && isLanding)
        {
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.idle;
        }
        else if (!isFlying && DragonModel.velocity.magnitude > 0 && isLanding && !IsOnGround)
        {
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.walk;
        }

        ModelAnimationController.ChangeAnimation();
    }

    public void Die()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
        // Dying while landed plays landDeath. In the air, gravity is switched on so the body
        // falls, and OnTriggerEnter can then play fallToGround when it reaches the ground.
        if (IsLanding)
        {
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.landDeath;
            isDead = true;
            ModelAnimationController.ChangeAnimation();
        }
        else
        {
            ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.flyingDeath;
            DragonModel.useGravity = true;
            isDead = true;
            ModelAnimationController.ChangeAnimation();
        }

        // Stops AI detection and player attacks. Career mode then shows the fail popup after 2
        // seconds, while free mode counts the death as completing the level.
        GetComponentInChildren<AIDragonDetection>().DisableAIDetectionOnPlayerDeath();
        eventhandler.DisableAttack();

        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
		
            Invoke("DelayFailPopUp", 2f);
        }
        else if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:FreeModeCompleted");
            refObj.LevelCompleted();
        }
    }

    void DelayFailPopUp()
    {
        gameOverManager.LevelFail();
    }

    void ForTestingOnly()
    {
		Application.LoadLevel (Application.loadedLevel);
    }

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag ("Walls")) 
		{
			// Only wall hits at speed 20 or less shake the camera.
			if (DragonModel.velocity.magnitude <= 20) 
			{
				Camera.main.GetComponent<ShakeCamera> ().Shake ();
			}
		}
	}

	void ShakeEffect()
	{

	}

	void CameraFarAndAway()
	{
		// The follow distance eases toward 23.5 at speed 8 or below and toward 30.1 above that.
		if (DragonModel.velocity.magnitude <= 8) {
			follow.myDistance = Mathf.Lerp (follow.myDistance, 23.5f, Time.deltaTime);
		} 
		else 
		{
			follow.myDistance = Mathf.Lerp (follow.myDistance, 30.1f, Time.deltaTime);
		}
	}

	public void FireBreath0()
	{

	}

	public void FireBreath1()
	{

	}

	public void FireBreath2()
	{

	}

	public void StopLandAttack3()
	{

	}

	public void throwFireBreatth()
	{

	}
}
