/*
 * Turns screen taps outside the joystick area into dragon actions. A single tap while flying
 * starts the fire-breath animation toward the raycast point. A double tap on a RayTrigger collider
 * freezes that target's scripts and starts a grab with a cinematic camera. Update tells single
 * taps from double taps with a 0.3 s window. throwFireBall and throwFireBallClickEvent spawn a
 * fireball aimed at the last raycast hit or at firePos.
 */
using UnityEngine;
using RAIN.Core;

public class TapControl : MonoBehaviour
{

    /// <summary>
    /// A second press within this many seconds of the first counts as a double tap.
    /// </summary>
    private const float doubleClickInterval = 0.3f;
    private Ray ray;
    /// <summary>
    /// hit is shared between methods: OnSingleClick fills it, and throwFireBall later aims at
    /// hit.point, so the fireball goes where the last raycast landed.
    /// </summary>
    private RaycastHit hit;
    public GameObject FireBall;
    public Transform FirePosition;
    public Transform NeckPosition;
    private float CoolDownTimer;
    private float coolDownValue;
    private float DistanceBetweenPlayerAndTarget;
    private float DistanceToFire;
    Vector3 Difference;
    Quaternion LookAt;
    [HideInInspector]
    public bool AnyButtonPress;
    private GameObject TempObj;

	
    private EasyMobileJoystick joystick;

    public DragonAnimationController dragonAnimationController;
    public DragonController dragonController;

	
    PreviewingLevels previewingLevels;
    /// <summary>
    /// This is the same lower-left rect EasyMobileJoystick uses, so presses that start a joystick
    /// drag are not read as taps.
    /// </summary>
    Rect motionStartingArea;

    public Transform firePos;

    private Touch touch;
    private float doubleClickStart;
    private bool isSingleClicked;
    private bool isDoubleClicked;
    private bool blockSingleClick;

	
    void Awake()
    {
        motionStartingArea = new Rect(0, 0, (Screen.width/4) + 50, (Screen.height/4) + 50);
        CoolDownTimer = 0;
        coolDownValue = 0;
        AnyButtonPress = false;
        // Raycast points farther than 500 units from the dragon are ignored by both tap handlers.
        DistanceToFire = 500;

        doubleClickStart = 0.0f;

        // This assignment replaces the one above and gives the same 20 px offset rect as the
        // joystick.
        motionStartingArea = new Rect(20, 20, (Screen.width / 4) + 50, (Screen.height / 4) + 50);

		
        // Disabling the component stops Update, so on career levels 0 and 1 no taps are handled at
        // all.
        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            if (UserPrefs.currentLevel == 0 || UserPrefs.currentLevel == 1)
            {
                this.enabled = false;
            }

        }

        if (Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE) && UserPrefs.currentLevel.Equals(2))
        {
            // On career level 2 only double taps act, because OnSingleClick is never reached.
            blockSingleClick = true;
        }
    }

    void Start()
    {
        previewingLevels = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();


        joystick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();

    }


    void Update()
    {
        // While a grab is in progress, Update returns before any tap state changes.
        if (dragonController.isGrabbingTarget)
        {
            return;
        }
			
        CoolDownTimer -= Time.deltaTime;
        // A press starts a tap only when no HUD button is pressed (AnyButtonPress) and it lies
        // outside the joystick area.
        if (Input.GetMouseButtonDown(0) && !dragonController.isGrabbingTarget && !AnyButtonPress && !motionStartingArea.Contains(Input.mousePosition))
        {
            // Presses at 10.0 s and 10.2 s are 0.2 s apart, within the 0.3 s window, so they make
            // a double tap. Setting doubleClickStart to -1 makes the next press a new single tap
            // rather than a third click.
            if (Time.time - doubleClickStart <= doubleClickInterval) // Double Click
            {
                isSingleClicked = false;
                isDoubleClicked = true;
                doubleClickStart = -1;
            }
            else { // Single Click
				
                isSingleClicked = true;
                isDoubleClicked = false;
                doubleClickStart = Time.time;
            }
        }

        // A single tap acts only after the window passes with no second press. A press at t = 10.0
        // is handled on the first frame after t = 10.3.
        if (isSingleClicked && (Time.time - doubleClickStart) > doubleClickInterval && !blockSingleClick)
            OnSingleClick();
        else if (isDoubleClicked)
            OnDoubleClick();

    }

    private void OnSingleClick()
    {
        isSingleClicked = false;

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            DistanceBetweenPlayerAndTarget = Vector3.Distance(transform.position, hit.point);

            // This needs a fireball prefab and a spawn point, a hit within DistanceToFire, a hit
            // not tagged AvoidTouch, and a flying dragon. It only starts the firebreath animation;
            // throwFireBall spawns the fireball.
            if (FireBall && FirePosition && DistanceBetweenPlayerAndTarget <= DistanceToFire && !hit.transform.CompareTag("AvoidTouch") && dragonController.IsFlying)
            {
				

                CoolDownTimer = coolDownValue;

                dragonAnimationController.DragonAimation = DragonAnimationController.AnimStates.firebreath;
                dragonAnimationController.ChangeAnimation();

            }


        }

    }


    private void OnDoubleClick()
    {
        if (Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE) && UserPrefs.currentLevel.Equals(2))
        {
            //disabling the glide attack pop up
            previewingLevels.glideAttackPopUp.SetActive(false);
        }

        isDoubleClicked = false;

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))

        {

            DistanceBetweenPlayerAndTarget = Vector3.Distance(transform.position, hit.point);

            // Only RayTrigger colliders start a grab. Their parent is treated as the target, and
            // its movement, animator, AI and look-at scripts are switched off below.
            if (DistanceBetweenPlayerAndTarget <= DistanceToFire && hit.collider.CompareTag("RayTrigger"))
            {

                GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ToggleHUD(false);

                if (hit.collider.transform.parent.GetComponent<MovementAI>())
                {
                    hit.collider.transform.parent.GetComponent<MovementAI>().enabled = false;


                }
                if (hit.collider.transform.parent.GetComponentInChildren<AIRig>())
                {


                    hit.collider.transform.parent.GetComponent<Animator>().enabled = false;
                    hit.collider.transform.parent.GetComponentInChildren<AIRig>().enabled = false;


                }
                if (hit.collider.transform.parent.GetComponent<LookTowardsPlayer>())
                {
                    hit.collider.transform.parent.GetComponent<LookTowardsPlayer>().enabled = false;
                }



                // Each collider on the Player-tagged object ignores the target parent's collider,
                // so the two stop colliding during the grab.
                Collider[] colliders = GameObject.FindWithTag("Player").GetComponents<Collider>();

                for (int i = 0; i < colliders.Length; i++)
                {
                    Physics.IgnoreCollision(hit.transform.parent.GetComponent<Collider>(), colliders[i]);


                }


                // Gravity goes off and isGrabbingTarget is set, which makes Update return early
                // from the next frame on.
                dragonController.GetComponent<Rigidbody>().useGravity = false;
                dragonController.isGrabbingTarget = true;

                dragonController.targetToGrab = hit.collider.transform;


                SingletonForScripts<CameraPositionController>.Instance.SetCinematicView();


            }




        }

    }




    public void throwFireBall()
    {


        // On level 0 each throw logs a tutorial design event.
        if (UserPrefs.currentLevel == 0)

            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:TapToFire");




        if (!Variables.isLevelComplete)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.FIREBALLSOUND);


            TempObj = Instantiate(FireBall, FirePosition.position, Quaternion.identity);
            // Setting TargetPosition right after Instantiate works because FireballObject reads it
            // in Start, which runs later; its Awake has already run by this point.
            TempObj.GetComponent<FireballObject>().TargetPosition = hit.point;
        }


    }

    /// <summary>
    /// Like throwFireBall, but aimed at firePos and spawned whether or not the level is complete.
    /// </summary>
    public void throwFireBallClickEvent()
    {


        if (UserPrefs.currentLevel == 0)

            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:TapToFire");

       

        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.FIREBALLSOUND);


            TempObj = Instantiate(FireBall, FirePosition.position, Quaternion.identity);
            TempObj.GetComponent<FireballObject>().TargetPosition = firePos.position;
        }


    }




   
    /// <summary>
    /// Hides the tap-to-fire tutorial popup, and does nothing outside level 0.
    /// </summary>
    public void DisbaleTapToFirePopUp()
    {

        if (UserPrefs.currentLevel == 0)
        {
            previewingLevels.TapToFirePopup.SetActive(false);
        }

    }




  

}
