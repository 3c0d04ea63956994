/*
 * Runs an intro preview before gameplay. The camera is detached from its follower and aimed every
 * physics step at a point in the spawned level, while its field of view eases toward a narrow
 * per-level value and a level description types out. Tap control, the joystick and enemy detection
 * spheres stay off during this phase, with the original sphere radii saved in Start.
 * SwitchToGamePlay fades to black, and 0.8 seconds later EnableControls restores the radii, fog,
 * HUD, camera and field of view and sets up the per-level tutorial controls. The static
 * isPreviewRunning flag exposes the phase to other scripts.
 */
using Belreno;
using RAIN.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PreviewingLevels : MonoBehaviour
{
    private Camera mainCamera;

    #region positionHolder

    /// <summary>
    /// Contains different button and variables references in it.
    /// </summary>

    public GameObject SkipButton;
    public GameObject blackImage;

    [HideInInspector]
    public bool GamePlayStarted;

    #region TutorialObjects

    public GameObject controlsCanvas;

    public GameObject FlyPopup;

    public GameObject JoystickPopup;
    public GameObject Joystick;

    public GameObject TapToFirePopup;
    public GameObject fireBreathPopup;
    public GameObject glideAttackPopUp;

    #endregion TutorialObjects

    public GameObject levelDescriptionPanel;
    public GameObject frame;

    public Animator PointingFinger;

    [HideInInspector]
    public bool RunningModeVillagers;

    /// <summary>
    /// Gates the camera aiming in FixedUpdate; set in PreviewBegin and cleared in SwitchToGamePlay.
    /// </summary>
    private bool showPreview;
    /// <summary>
    /// Static, so its value is shared by every script that reads it.
    /// </summary>
    public static bool isPreviewRunning;

    [HideInInspector]
    public MeshRenderer pointingArrow;

    [HideInInspector]
    public MeshRenderer pointingArrow1;

    [HideInInspector]
    public MeshRenderer pointingArrow2;

    [HideInInspector]
    public MeshRenderer pointingArrow3;

    private SkinnedMeshRenderer playerRenderer;

    public GUITexture joystickBackground;
    public GUITexture joystickCursor;

    [HideInInspector]
    public UnityEngine.UI.Text[] controlsTexts;

    [HideInInspector]
    public UnityEngine.UI.Image[] controlsImages;

    public Image FrameImage;

    public Text DescriptionText;
    /// <summary>
    /// Description characters revealed one at a time by TypingDescription.
    /// </summary>
    private char[] characterArray;

    #endregion positionHolder

    /// <summary>
    /// The level point the camera faces throughout the preview.
    /// </summary>
    private Transform targetPoint;

    private Quaternion cameraDirection;

    private Vector3 differenceSourceToDestination;
    /// <summary>
    /// Field of view saved in Awake and restored by EnableControls.
    /// </summary>
    private float originalFieldOfView;

    /// <summary>
    /// Narrow target field of view, chosen per level by LevelPreviewCameraView.
    /// </summary>
    private float previewFieldOfView;

    private float previewTime;

    private string text;

    #region managers

    private GameObject manager;
    private LevelsDevelopment levelData;
    private EventHandler eventHandler;

    private FadeInOut fadeInOut;

    private StarsPerLevel starsPerLevel;

    #endregion managers

    [HideInInspector]
    public TapControl tapControl;

    /// <summary>
    /// Parallel arrays: radius i belongs to script i and is captured in Start.
    /// </summary>
    private PlayerDetection[] playerDetectionScripts;
    private float[] enemyDetectionSphereRadius;

    private void Awake()
    {
        RunningModeVillagers = false;
        // The event name uses the 1-based level number; currentLevel 0 logs
        // "GamePlay:LevelStart1".
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay" + ":" + "LevelStart" + (UserPrefs.currentLevel + 1));
        manager = GameObject.FindWithTag("Manager");
        fadeInOut = manager.GetComponent<FadeInOut>();
        eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();

        levelData = manager.GetComponent<LevelsDevelopment>();
        starsPerLevel = manager.GetComponent<StarsPerLevel>();

        blackImage.SetActive(true);
        // The overlay is active but made transparent instantly, ready to fade to black in
        // SwitchToGamePlay.
        blackImage.GetComponent<Image>().CrossFadeAlpha(0f, 0, true);

        previewTime = 5f;
        showPreview = false;
        isPreviewRunning = false;
        mainCamera = Camera.main.GetComponent<Camera>();
        // Longer view distance for the preview; SwitchToGamePlay sets it back to 300.
        mainCamera.farClipPlane = 600f;
        originalFieldOfView = mainCamera.fieldOfView;

        // Must set previewFieldOfView before FixedUpdate starts easing toward it.
        LevelPreviewCameraView();

        controlsImages = controlsCanvas.GetComponentsInChildren<Image>();
        controlsTexts = controlsCanvas.GetComponentsInChildren<Text>();

        // The controls UI starts in the zero state and is faded back in by EnableControls.
        fadeInOut.CrossFade(controlsTexts, controlsImages, 0f, 0f);

        if (UserPrefs.currentLevel == 0)
        {
        }
    }

    private void Start()
    {
        playerRenderer = GameObject.FindWithTag("Player").GetComponentInChildren<SkinnedMeshRenderer>();

        tapControl = GameObject.FindWithTag("Player").GetComponent<TapControl>();

        tapControl.enabled = false;
        joystickBackground.enabled = false;
        joystickCursor.enabled = false;
        Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = false;

        // The preview starts 0.6 seconds after Start.
        Invoke("PreviewStart", 0.6f);
        // Tutorial arrows are looked up by name only for non-free-mode levels 0 and 2; those
        // objects must exist in the scene, or GetComponent is called on null.
        if (UserPrefs.currentLevel == 0 && Variables.currentModeType != Variables.ModeType.FREEMODE)
        {
            pointingArrow = GameObject.Find("PointingArrowLevel1").GetComponent<MeshRenderer>();
            pointingArrow1 = GameObject.Find("PointingArrow1").GetComponent<MeshRenderer>();
            pointingArrow2 = GameObject.Find("PointingArrow2").GetComponent<MeshRenderer>();
        }
        if (UserPrefs.currentLevel == 2 && Variables.currentModeType != Variables.ModeType.FREEMODE)
        {
            pointingArrow3 = GameObject.Find("PointingArrow3").GetComponent<MeshRenderer>();
        }
        // Saves each detection sphere's radius and sets it to zero for the preview; EnableControls
        // restores the radii by the same index.
        playerDetectionScripts = FindObjectsOfType<PlayerDetection>();
        enemyDetectionSphereRadius = new float[playerDetectionScripts.Length];
        for (int i = 0; i < playerDetectionScripts.Length; i++)
        {
            SphereCollider sphereCollider = playerDetectionScripts[i].GetComponent<SphereCollider>();
            enemyDetectionSphereRadius[i] = sphereCollider.radius;
            sphereCollider.radius = 0f;
        }
    }

    private void PreviewStart()
    {
        mainCamera.GetComponent<SmoothFollow>().enabled = false;
        Invoke("PreviewBegin", 0f);
    }

    /// <summary>
    /// calculate target vector and camera diection
    /// </summary>
    private void PreviewBegin()
    {
        isPreviewRunning = true;
        // Hides the enemy target icons during the preview; SwitchToGamePlay shows them again.
        EnemyHealthController[] enemyController = FindObjectsOfType<EnemyHealthController>();
        for (int i = 0; i < enemyController.Length; i++)
        {
            enemyController[i].ToggleTargetIcon(false);
        }
        levelDescriptionPanel.GetComponent<Animator>().SetBool("LevelDescription", true);
        LevelDescription();
        // Fog is cleared for the preview; EnableControls restores density 0.002.
        RenderSettings.fogDensity = 0f;
        CalculateTargets();
        showPreview = true;
    }

    private void CalculateTargets()
    {
        // If the level is FreeMode then
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            // In free mode the target sits one level deeper: the first child of the first child.
            targetPoint = levelData.CurrentLevelData.transform.GetChild(0).GetChild(0);
        }
        else
        {
            targetPoint = levelData.CurrentLevelData.transform.GetChild(0);
        }

        // This local array shadows the field; zeroing again here leaves the radii saved in Start
        // untouched.
        PlayerDetection[] playerDetectionScripts = FindObjectsOfType<PlayerDetection>();

        for (int i = 0; i < playerDetectionScripts.Length; i++)
        {
            playerDetectionScripts[i].GetComponent<SphereCollider>().radius = 0f;
        }
    }

    private void CalculateCameraDirection()
    {
        // Recomputed every step so the camera keeps facing the target; only the rotation changes,
        // not the position.
        differenceSourceToDestination = targetPoint.position - mainCamera.transform.position;
        cameraDirection = Quaternion.LookRotation(differenceSourceToDestination);
        mainCamera.transform.rotation = cameraDirection;
    }

    private void FixedUpdate()
    {
        if (showPreview)
        {
            CalculateCameraDirection();
            // Lerp by deltaTime closes a fraction of the remaining gap each step; going from 60
            // toward 10 with a step of 0.02 moves 1 degree on the first step.
            mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, previewFieldOfView, Time.deltaTime);
            PreviewDuration();
        }
    }

    private void PreviewDuration()
    {
        previewTime -= Time.deltaTime;
        if (previewTime <= 0f)
        {
        }
    }

    public void SwitchToGamePlay()
    {
        isPreviewRunning = false;
        EnemyHealthController[] enemyController = FindObjectsOfType<EnemyHealthController>();
        for (int i = 0; i < enemyController.Length; i++)
        {
            enemyController[i].ToggleTargetIcon(true);
        }
        starsPerLevel.GameStarted = true;
        FrameImage.gameObject.SetActive(false);
        mainCamera.farClipPlane = 300f;
        SkipButton.SetActive(false);
        blackImage.GetComponent<Image>().CrossFadeAlpha(1f, 0.3f, true);/// switching variable value to false so that next time it doesn't perform the proccess.
        showPreview = false;
        levelDescriptionPanel.SetActive(false);

        // Tap control is enabled for every level except 0 and 1, and in free mode on any level.
        if (UserPrefs.currentLevel != 0 && UserPrefs.currentLevel != 1)
        {
            tapControl.enabled = true;
        }
        if (Variables.currentModeType.Equals(Variables.ModeType.FREEMODE))
        {
            tapControl.enabled = true;
        }
        // The 0.8 second delay lets the 0.3 second fade to black finish before the controls and
        // camera change.
        Invoke("EnableControls", 0.8f);
        // Stops TypingDescription if it is still typing.
        StopAllCoroutines();
    }

    private void EnableControls()
    {
        // Restores each radius saved in Start, matched by index.
        for (int i = 0; i < playerDetectionScripts.Length; i++)
        {
            playerDetectionScripts[i].GetComponent<SphereCollider>().radius = enemyDetectionSphereRadius[i];
        }
        playerRenderer.enabled = true;
        GamePlayStarted = true;
        RenderSettings.fogDensity = 0.002f;
        fadeInOut.CrossFade(eventHandler.Text, eventHandler.Images, 1f, 0.4f);
        fadeInOut.CrossFade(controlsTexts, controlsImages, 1f, 0.4f);
        blackImage.GetComponent<Image>().CrossFadeAlpha(0f, 0.4f, true);
        mainCamera.GetComponent<SmoothFollow>().enabled = true;
        mainCamera.fieldOfView = originalFieldOfView;
        // Destroyed after 0.5 seconds, once its 0.4 second fade-out has run.
        Destroy(blackImage, 0.5f);

        // The joystick stays off for career levels 0 and 2; level 2 also hides the controls canvas
        // and shows the glide popup. Every other case turns it on.
        if (UserPrefs.currentLevel == 0 && Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            joystickBackground.enabled = false;
            joystickCursor.enabled = false;
            Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = false;
        }

        else if (UserPrefs.currentLevel == 2 && Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            joystickBackground.enabled = false;
            joystickCursor.enabled = false;
            Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = false;
            controlsCanvas.SetActive(false);
            glideAttackPopUp.SetActive(true);
        }
        else
        {
            joystickBackground.enabled = true;
            joystickCursor.enabled = true;
            controlsCanvas.SetActive(true);
            Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = true;
        }

        // Only on career level 0, the fly tutorial popup appears 0.5 seconds later with the stored
        // text, and the pointing finger animates upward.
        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            if (UserPrefs.currentLevel == 0)
            {
                // Text which is to be shown on Tutorial.
                text = "Drag up to fly";
                // Invoking the method Tutorial.
                Invoke("Tutorial", 0.5f);

                PointingFinger.SetBool("GoUp", true);
                PointingFinger.GetComponent<Image>().enabled = true;
            }
            if (UserPrefs.currentLevel == 1)
            {
            }
        }
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            controlsCanvas.SetActive(true);
        }
    }

    private void Tutorial()
    {
        FlyPopup.SetActive(true);
        // Reads the text field set in EnableControls; the popup's first child must hold a Text.
        FlyPopup.transform.GetChild(0).GetComponent<Text>().text = text;
    }

    /// <summary>
    /// Setting a Description Text for each level.
    /// </summary>
    private void LevelDescription()
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay" + ":" + "FreeMode");
            // Free mode uses the last description entry, while career mode indexes the
            // descriptions by level.
            characterArray = Constants.LEVEL_DESCRIPTION[Constants.LEVEL_DESCRIPTION.Length - 1].ToCharArray();
        }
        else
        {
            characterArray = Constants.LEVEL_DESCRIPTION[UserPrefs.currentLevel].ToCharArray();
        }

        StartCoroutine(TypingDescription());
    }

    private IEnumerator TypingDescription()
    {
        DescriptionText.text = string.Empty;

        foreach (char c in characterArray)
        {
            // Waits 0.02 seconds before each character, so a 100-character description takes about
            // 2 seconds.
            yield return new WaitForSeconds(.02f);
            DescriptionText.text += c;
        }
    }

    /// <summary>
    /// /to change our level camera view a little.
    /// </summary>
    private void LevelPreviewCameraView()
    {
        // Level 0 uses 10 degrees, levels 1 to 3 use 15, and every other level uses 5.
        if (UserPrefs.currentLevel == 0)
        {
            previewFieldOfView = 10f;
        }
        else if (UserPrefs.currentLevel == 1)
        {
            previewFieldOfView = 15f;
        }
        else if (UserPrefs.currentLevel == 2 || UserPrefs.currentLevel == 3)
        {
            previewFieldOfView = 15f;
        }
        else
        {
            previewFieldOfView = 5f;
        }
    }
}
