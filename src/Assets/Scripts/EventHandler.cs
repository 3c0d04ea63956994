/*
 * Drives the in-game HUD for the dragon: it fades the loading overlay and HUD, shows or hides the
 * land-attack button while the dragon is landed, plays breath attacks, and keeps the player and
 * enemy health bars up to date. Awake finds the manager components and hides the enemy panel.
 * Start gathers the HUD graphics and the dragon, then schedules getPlayer to set up the bars from
 * the chosen horse slot and DisbaleAfterSec to fade out the loading screen. It also caches the
 * monster AI rigs, which DisableAttack later switches off. The other public methods are entry
 * points for UI buttons and gameplay scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RAIN.Core;

public class EventHandler : MonoBehaviour
{
    [HideInInspector]
    public bool canUsePushBtn = true;
    [HideInInspector]
    public bool canUsePullBtn = true;


    /// <summary>
    /// Filled only inside DisableAttack, by searching the scene each time it is called.
    /// </summary>
    private PlayerDetection[] allAIPlayersUsingPlayerDetection;
    /// <summary>
    /// Holds one AIRig per "Monster"-tagged object that has one, gathered once by
    /// GetSkeletonMonsterAI during Start.
    /// </summary>
    private AIRig[] SkeletonMonstersAI;
    private GameObject[] SkeletonMonsters;

    //for enemy image in  enemy health bar
    public Sprite[] enemyImages;

    private PreviewingLevels previewingLevels;

    [SerializeField]
    public GameObject LoadingImage;
    public Image staminaBar;
    public Image speedBar;
    public GameObject landAttackBtn;
    private bool snapshotTaken = false;

    private GameObject player;
    private PlayerController playerController;
    private DragonController dragonController;


    private int adsStatus;
    private float speedDecreaseFactor = 0.04f;
    private float speedIncreaseFactor = 0.04f;
    private float normalStaminaIncreaseFactor = 0.008f;
    private Refrences refrencesObj;

    [HideInInspector]
    public bool isFastBtnPressed;
    [HideInInspector]
    public bool isSlowBtnPressed;
    [HideInInspector]
    public bool isAttackBtnPressed;

    /// <summary>
    /// Counts attack-button presses for the whole scene, so the tutorial step in onAttackBtnDown
    /// fires only on the first press.
    /// </summary>
    private int isEventFired = 0;

    private float originalSpeedBarFillAmount;

    /// <summary>
    /// Index of the breath animation for the current attack press, in the range 0 to 2;
    /// previousRandom stores the last one so the same breath never plays twice in a row.
    /// </summary>
    private int random;
    private int previousRandom;


    private float staminaDecreaseFactor;
    private float staminaIncreaseFactor;

    public float originalSpeed, fastBtnSpeed, slowBtnSpeed;

    public GameObject SpeedUpPopUp, SpeedDown, StaminaSpeed;

    public CanvasGroup enemyHealthPanel;
    public Image enemyHealthBar, enemyHealthBarBG, playerHealthBar;

    private MotionBlur motionBlur;

    //FadeIn
    private Image[] LoadingImages;
    private Text[] LoadingText;
    //FadeIn and FadeOut
    private FadeInOut fadeInOut;

    [HideInInspector]
    public Image[] Images;
    [HideInInspector]
    public Text[] Text;

    /// <summary>
    /// Set while a one-second cooldown runs, so Update changes landAttackBtn at most once per
    /// second and not every frame.
    /// </summary>
    private bool isAttackBtnManipulated = false;

    private int j = 0; //for  and count skeltonMonser
    // Use this for initialization

    void Awake()
    {
        // Runs in Awake, so the manager state is switched to gameplay before any Start method in
        // the scene runs.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
        previewingLevels = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
        LoadingImage.SetActive(true);  //FadeIN byme
        LoadingImages = LoadingImage.GetComponentsInChildren<Image>(); //FadeIN byme
        LoadingText = LoadingImage.GetComponentsInChildren<Text>();   //FadeIN byme
        // fadeInOut is looked up here in Awake because Start uses it straight away for the first
        // CrossFade.
        fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();   //FadeIN byme
        hideEnemyHealthBar();
    }

    void Start()
    {
        // Resets the time scale to normal, because OnPauseClick sets it to 0 and a reloaded scene
        // would otherwise begin frozen.
        Time.timeScale = 1;

        Images = GetComponentsInChildren<Image>();  //FadeIN byme
        Text = GetComponentsInChildren<Text>();     //FadeIN byme

        fadeInOut.CrossFade(Text, Images, 0.0f, 0.0f);    //FadeIN byme
        refrencesObj = FindObjectOfType<Refrences>();

        player = GameObject.FindWithTag("Player");
        dragonController = player.GetComponent<DragonController>();

        // Searches for the "Player" tag again 0.01 s later and builds the speed and stamina values
        // from the selected horse slot.
        Invoke("getPlayer", 0.01f);
        // Fades out the loading overlay half a second after Start and then destroys it.
        Invoke("DisbaleAfterSec", 0.5f);

        GetSkeletonMonsterAI();
    }

    void getPlayer()
    {
        player = GameObject.FindWithTag("Player");

        // Each slot uses the same formulas. For example, a speed of 5.5 gives a fill of 5.5 / 11 =
        // 0.5, and a stamina of 5 gives 0.1 / 5 = 0.02. If HorseIndex is outside 0 to 4, every
        // factor keeps its default of 0.
        if (Constants.HorseIndex == 0)
        {
            // This will be used to set the fill amount of speed image based on horse speed ability. 
            originalSpeedBarFillAmount = UserPrefs.Item1Speed / 11f;

            // This will be used to change speedup factor and speeddown factor in playercontroller class based on user horse speeddown factor ability.
            this.staminaDecreaseFactor = (0.1f) / UserPrefs.Item1Stamina;

            // This will be used to change staminaspeedup factor and staminaspeeddown factor in playercontroller class based on user horse staminaspeedup factor ability.
            this.staminaIncreaseFactor = (UserPrefs.Item1Stamina) / 100;
        }
        else if (Constants.HorseIndex == 1)
        {
            originalSpeedBarFillAmount = UserPrefs.Item2Speed / 11f;
            this.staminaDecreaseFactor = (0.1f) / UserPrefs.Item2Stamina;
            this.staminaIncreaseFactor = (UserPrefs.Item2Stamina) / 100;
        }
        else if (Constants.HorseIndex == 2)
        {
            originalSpeedBarFillAmount = UserPrefs.Item3Speed / 11f;
            this.staminaDecreaseFactor = (0.1f) / UserPrefs.Item3Stamina;
            this.staminaIncreaseFactor = (UserPrefs.Item3Stamina) / 100;
        }
        else if (Constants.HorseIndex == 3)
        {
            originalSpeedBarFillAmount = UserPrefs.Item4Speed / 11f;
            this.staminaDecreaseFactor = (0.1f) / UserPrefs.Item4Stamina;
            this.staminaIncreaseFactor = (UserPrefs.Item4Stamina) / 100;
        }
        else if (Constants.HorseIndex == 4)
        {
            originalSpeedBarFillAmount = UserPrefs.Item5Speed / 11f;
            this.staminaDecreaseFactor = (0.1f) / UserPrefs.Item5Stamina;
            this.staminaIncreaseFactor = (UserPrefs.Item5Stamina) / 100;
        }

        // Whatever the branch above assigned, staminaIncreaseFactor ends up as 0.02 here.
        this.staminaIncreaseFactor = 0.02f; //byme

        // Derived from the inspector value of originalSpeed. For example, 10 gives a fast speed of
        // 14 and a slow speed of 7.
        fastBtnSpeed = originalSpeed + 4;
        slowBtnSpeed = originalSpeed - 3;

        staminaBar.fillAmount = 1f;
        speedBar.fillAmount = originalSpeedBarFillAmount;
    }

    void Update()
    {
        // The Space key is a keyboard shortcut for the same fireball action as the fire button.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            OnFireClick();
        }

        // Landed means landing and not flying. In that state the button is shown only in levels 1
        // and above: in level 1 when Variables.isNear is true, and in later levels once the
        // preview has finished. In level 0 the button is left as it is.
        if (dragonController.IsLanding == true && !dragonController.IsFlying)
        {

            if (!isAttackBtnManipulated)
            {
                isAttackBtnManipulated = true;
                // Clears the cooldown flag after one second so the next check can run.
                Invoke("setIsAttackBtnManipulated", 1);
                if (UserPrefs.currentLevel != 0)
                {
                    if (UserPrefs.currentLevel == 1)
                    {
                        if (Variables.isNear)
                            landAttackBtn.SetActive(true);
                    }
                    if (UserPrefs.currentLevel != 1)
                    {
                        if (previewingLevels.GamePlayStarted)
                            landAttackBtn.SetActive(true);
                    }
                }
            }
        }
        else
        {
            // In the air the button is hidden, with the same one-second cooldown as above.
            if (!isAttackBtnManipulated)
            {
                isAttackBtnManipulated = true;
                Invoke("setIsAttackBtnManipulated", 1);
                landAttackBtn.SetActive(false);
            }
        }
    }

    public void ToggleHUD(bool toggle)
    {
        // A visible HUD uses full alpha and a hidden one uses zero alpha. Both values are passed
        // to Refrences, which does the actual showing and hiding.
        float alpha = toggle ? 1f : 0f;
        refrencesObj.ShowHudAndControls(toggle, alpha);
    }


    /// <summary>
    /// Raises the panel's alpha from 0 to 1 over about 0.5 s. Time advances by deltaTime × 2 after
    /// each fixed-update wait. The loop stops before time reaches exactly 1, so the last line sets
    /// the panel fully opaque.
    /// </summary>
    IEnumerator FadeIn(CanvasGroup panel)
    {
        float startAlpha = 0f;
        float endAlpha = 1f;

        float duration = 0.5f;
        float speed = 1.0f / duration;

        float time = 0f;

        while (time < 1.0f)
        {
            panel.alpha = Mathf.Lerp(startAlpha, endAlpha, time);
            yield return new WaitForFixedUpdate();
            time += Time.deltaTime * speed;
        }

        panel.alpha = 1f;
    }

    /// <summary>
    /// Mirror of FadeIn: it lowers alpha from 1 to 0 over about 0.5 s and then sets exactly 0.
    /// </summary>
    IEnumerator FadeOut(CanvasGroup panel)
    {
        float startAlpha = 1f;
        float endAlpha = 0f;

        float duration = 0.5f;
        float speed = 1.0f / duration;

        float time = 0f;

        while (time < 1.0f)
        {
            panel.alpha = Mathf.Lerp(startAlpha, endAlpha, time);
            yield return new WaitForFixedUpdate();
            time += Time.deltaTime * speed;
        }

        panel.alpha = 0f;
    }

    void DisbaleAfterSec()
    {
        fadeInOut.CrossFade(LoadingText, LoadingImages, 0.0f, 0.5f);  //FadeOut byme
        // The destroy waits 0.6 s, a little longer than the 0.5 passed to CrossFade, so the fade
        // can finish before the object is removed.
        Destroy(LoadingImage, 0.6f);
    }

    public void OnPauseClick()
    {
        fadeInOut.CrossFade(Text, Images, 0.0f, 0.5f);    //FadeOut byme
        // Setting the time scale to 0 freezes physics and scaled time while the pause menu is
        // open. Start restores it to 1.
        Time.timeScale = 0;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
        SingeltonBase<AdsManager>.Instance.DisplayAd();
    }


    //Onclick function of Camera button
    public void OnCameraBtnClick()
    {
        
        // Steps through camera modes 1 to 8 and wraps back to 1. For example, 8 becomes 9 and then
        // 1. A stored 0 or a negative value also falls back to 1.
        int cameraControl = UserPrefs.currentCameraControl + 1;
        if (cameraControl > 8 || cameraControl < 1)
        {
            cameraControl = 1;
        }
        UserPrefs.currentCameraControl = cameraControl;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();

    }

    public void onAttackBtnDown()
    {
        isEventFired += 1;

        // The analytics event is logged and the fire-breath tutorial popup is hidden only on the
        // first press, in level 1 of career mode.
        if (UserPrefs.currentLevel == 1 && isEventFired == 1 && Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:FireBreath");
            previewingLevels.fireBreathPopup.SetActive(false);
        }

        this.isAttackBtnPressed = true;
        if (this.isAttackBtnPressed == true)
        {
            // Range(0, 3) on integers gives 0, 1 or 2. previousRandom starts at 0, so the first
            // press always picks breath 1 or 2.
            random = UnityEngine.Random.Range(0, 3);
            // Draws again until the value differs from the last breath. With three choices, two
            // are always available.
            while (random == previousRandom)
            {
                random = UnityEngine.Random.Range(0, 3);
            }

            switch (random)
            {
                case 0:
                    dragonController.ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.landBreath;
                    dragonController.ModelAnimationController.ChangeAnimation();
                    break;
                case 1:
                    dragonController.ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.landBreath1;
                    dragonController.ModelAnimationController.ChangeAnimation();
                    break;
                case 2:
                    dragonController.ModelAnimationController.DragonAimation = DragonAnimationController.AnimStates.landBreath2;
                    dragonController.ModelAnimationController.ChangeAnimation();
                    break;
            }
            previousRandom = random;
        }
    }

    public void onUp()
    {
        this.isAttackBtnPressed = false;
    }

    public void onFastRunBtnDown()
    {
    }

    public void onFastRunBtnUp()
    {
    }

    public void onSlowRunBtnUp()
    {
    }

    public void onSlowRunBtnDown()
    {
    }

    /// <summary>
    /// Shows the panel by making it opaque, and sets the shared Variables flag that other scripts
    /// can read.
    /// </summary>
    public void showEnemyHealthBar()
    {
        Variables.isEnemyHealthBarShowing = true;
        enemyHealthPanel.alpha = 1f;
    }

    /// <summary>
    /// name== name of the enemy
    /// </summary>
    /// <param name="name"></param>
    public void showEnemyHealthBarBG(string name)
    {
        // The checks run in order on substrings of the enemy name. Any name that matches none of
        // them uses enemyImages[3], so the array needs at least four sprites.
        if (name.Contains("Skeleton"))
        {
            enemyHealthBarBG.sprite = enemyImages[0];
        }
        else if (name.Contains("Red_monster"))
        {
            enemyHealthBarBG.sprite = enemyImages[1];
        }
        else if (name.Contains("Enemy_Dragon"))
        {
            enemyHealthBarBG.sprite = enemyImages[2];
        }

        else
        {
            enemyHealthBarBG.sprite = enemyImages[3];
        }

    }
    public void hideEnemyHealthBar()
    {
        Variables.isEnemyHealthBarShowing = false;
        enemyHealthPanel.alpha = 0f;
    }

    public void setEnemyHealth(int currentHealth, int totalHealth)
    {
        // The cast forces floating-point division. For example, 30 / 120 gives a fill of 0.25,
        // whereas integer division would give 0.
        enemyHealthBar.fillAmount = (float)currentHealth / totalHealth;
    }

    /// <summary> 
    /// Set the decrement value to be 1f for test
    /// </summary>
    /// <param name="healthDecrement"></param>
    public void reduceHealth(float healthDecrement)
    {
        // Image clamps fillAmount to the 0–1 range, so the bar never goes below 0 and
        // IncreaseHealth never goes above 1. Die is called once the fill reaches 0.
        playerHealthBar.fillAmount -= healthDecrement;
        if (playerHealthBar.fillAmount <= 0)
        {
            dragonController.Die();
        }

    }

    public void IncreaseHealth(float healthIncrement)
    {
        playerHealthBar.fillAmount += healthIncrement;

    }


    private void ShowAd()
    {
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
    }

    public void OnFireClick()
    {
        // Passes the fire action to the TapControl component on whichever object was last found
        // with the "Player" tag.
        player.GetComponent<TapControl>().throwFireBallClickEvent();
    }

    private void setIsAttackBtnManipulated()
    {
        isAttackBtnManipulated = false;
    }

    //used when skeltonMonster is dyying
    // de- activating is attach class of skelton monster 
    public void DisableAttack()
    {
        // Sets the SphereCollider radius to 0 on every PlayerDetection object currently in the
        // scene. Objects without a SphereCollider are skipped.
        allAIPlayersUsingPlayerDetection = FindObjectsOfType<PlayerDetection>();
        for (int i = 0; i < allAIPlayersUsingPlayerDetection.Length; i++)
        {

            if (allAIPlayersUsingPlayerDetection[i].GetComponent<SphereCollider>())
            {
                allAIPlayersUsingPlayerDetection[i].GetComponent<SphereCollider>().radius = 0;
            }
        }
        // Uses the rig list cached in Start. For each rig it turns off the "Eye" sensor and clears
        // the "Attack" memory item, so GetSkeletonMonsterAI must have run first.
        for (int i = 0; i < SkeletonMonstersAI.Length; i++)
        {
            SkeletonMonstersAI[i].AI.Senses.GetSensor("Eye").IsActive = false;
            SkeletonMonstersAI[i].AI.WorkingMemory.SetItem<GameObject>("Attack", null);

        }

    }
    //used to get monsterSkeleton AIRIG
    private void GetSkeletonMonsterAI()
    {
        // Works in two passes: the first counts the tagged monsters that have an AIRig, and the
        // second fills an array of exactly that size. For example, 5 tagged monsters of which 3
        // have rigs give an array of length 3. Monsters spawned after Start are not included.
        SkeletonMonsters = GameObject.FindGameObjectsWithTag("Monster"); // monster tagged
        for (int i = 0; i < SkeletonMonsters.Length; i++) // checks how many AI rigs are there in the monsters
        {
            if (SkeletonMonsters[i].GetComponentInChildren<AIRig>()) // check AIrig
            {
                j++;
            }
        }
        SkeletonMonstersAI = new AIRig[j];   // initializing with  length
        // j is reset so it can serve as the write index for the second pass.
        j = 0;

        for (int i = 0; i < SkeletonMonsters.Length; i++)   //monters tagged
        {
            if (SkeletonMonsters[i].GetComponentInChildren<AIRig>())
            {
                SkeletonMonstersAI[j] = SkeletonMonsters[i].GetComponentInChildren<AIRig>();

                j++;
            }



        }
    }

}
