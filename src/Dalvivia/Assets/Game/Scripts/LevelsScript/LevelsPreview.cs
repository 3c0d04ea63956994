/*
 * Runs a pre-race camera fly-through followed by a countdown. Awake collects per-level preview
 * waypoints and the stable placement from child hierarchies, parks the camera on the first
 * waypoint and disables the follow camera. Update then moves the camera from waypoint to waypoint.
 * When the last waypoint is reached, or the skip button is pressed, a chain of delayed Invoke
 * calls fades to black, restores the follow camera and starts a countdown coroutine. That
 * coroutine finally enables the player, shows the AI map dots and opens the stable doors.
 * Per-level data is indexed by UserPrefs.currentLevel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelsPreview : MonoBehaviour
{
    /// <summary>
    /// Parent of all preview points for all the levels.
    /// </summary>
    public Transform PreviewPointsMainParent;

    /// <summary>
    /// One parent per level, each holding that level's preview waypoints as children.
    /// </summary>
    private Transform[] PreviewPointsParent;
    /// <summary>
    /// Waypoints for the current level only; index walks through them.
    /// </summary>
    private Transform[] PointGroup;

    private Refrences refObj;

    private Transform MainCamera;

    private bool PlayPreview;
    private Vector3 TargetPosition;
    private Quaternion TargetRotation;
    public Image BlackImage;

    public Button ButtonSkip;
    public Text CountDownText;
    private int index;

    /// <summary>
    /// Camera travel speed in units per second, one entry per level index.
    /// </summary>
    public float[] cameraMovementSpeed;

    private float timer;

    public StableDoors[] stableDoors;
    public Image[] AIPlayerDots;

    public Transform Stable;

    public Transform StablePositionsPerLevelParent;
    /// <summary>
    /// Stable placement transforms, one per level index.
    /// </summary>
    private Transform[] StablePositionPerLevel;

    private int CurrentLevel;

    private FadeInOut fadeInOut;
    private EventHandler handle;
    private MovementEffect StatsWindows;

    private void Awake()
    {
        handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        StatsWindows = handle.gameObject.transform.FindChild("TopLeft").FindChild("Stats").GetComponentInParent<MovementEffect>();
        fadeInOut = gameObject.GetComponent<FadeInOut>();
        CountDownText.text = string.Empty;
        timer = 3f;
        index = 0;
        refObj = gameObject.GetComponent<Refrences>();
        MainCamera = Camera.main.transform;
        // PreviewPointsParent must be filled before PreviewPerLevel indexes into it.
        PreviewPointsParent = refObj.GetPoints(PreviewPointsMainParent, PreviewPointsParent);

        PreviewPerLevel();
        StablePositionPerLevel = refObj.GetPoints(StablePositionsPerLevelParent, StablePositionPerLevel);

        StablerPosition();

        Camera.main.GetComponent<SmoothFollow>().enabled = false;

        // The camera starts moving half a second after Awake.
        Invoke("PlayPreviewFunction", 0.5f);
        // The camera already sits on waypoint 0, so the first Update finds it within 0.5 units and
        // advances to index 1.
        TargetPosition = PointGroup[index].position;
        TargetRotation = PointGroup[index].rotation;
        // Makes the black overlay transparent almost at once to reveal the preview.
        BlackImage.CrossFadeAlpha(0f, 0.01f, true);
        CurrentLevel = UserPrefs.currentLevel;
    }

    private void Start()
    {
        // Keeps the player frozen and not running during the preview; StartRace turns it back on.
        EnablePlayer(false);
    }

    private void Update()
    {
        if (PlayPreview)
        {
            // MoveTowards gives a constant speed, while Slerp with factor deltaTime*2 eases the
            // rotation, so rotation can lag behind position.
            MainCamera.position = Vector3.MoveTowards(MainCamera.position, TargetPosition, Time.deltaTime * cameraMovementSpeed[CurrentLevel]);
            MainCamera.rotation = Quaternion.Slerp(MainCamera.rotation, TargetRotation, Time.deltaTime * 2f);

            // With 4 waypoints, index goes 1, 2, 3; on reaching the last one it becomes 4, equals
            // Length, and the preview stops.
            if (Vector3.Distance(MainCamera.position, PointGroup[index].position) < .5f)
            {
                index++;
                if (index == PointGroup.Length)
                {
                    PlayPreview = false;
                    // Steps back to the last valid index so the next two lines don't read past the
                    // array.
                    index = index - 1;
                    ButtonSkip.interactable = false;
                    ButtonSkip.GetComponent<Image>().enabled = false;
                    // From here the path is shared with SkipButton: SwitchToPlay fades to black,
                    // then PreviewToPlaySwitch runs.
                    Invoke("SwitchToPlay", 1f);
                }
                TargetPosition = PointGroup[index].position;
                TargetRotation = PointGroup[index].rotation;
            }
        }
    }

    private void SwitchToPlay()
    {
        BlackImage.CrossFadeAlpha(1f, 0.5f, true);
        // Waits for the 0.5 second fade to black to finish before the camera swap happens behind
        // it.
        Invoke("PreviewToPlaySwitch", 1f);
    }

    private void PlayPreviewFunction()
    {
        PlayPreview = true;
        Invoke("BeagleSound", 0.5f);
    }

    private void BeagleSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BEAGLESOUND);
    }

    /// <summary>
    /// Enabling or disabling the player scripts and setting animator parameter.
    /// </summary>
    private void EnablePlayer(bool value)
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().enabled = value;
        GameObject.FindWithTag("Player").GetComponent<JumpOnSwipe>().enabled = value;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("Run", value);
    }

    private void PreviewToPlaySwitch()
    {
        BlackImage.CrossFadeAlpha(0f, 0.5f, true);
        Camera.main.GetComponent<SmoothFollow>().enabled = true;

        Invoke("ReadySteadyGo", 0.5f);
        // Records the current tilt as the player's neutral accelerometer reference at the moment
        // play begins.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().accelerometerRefrenceVal = Input.acceleration.x;
    }

    private void ReadySteadyGo()
    {
        StartCoroutine(CountDownToRace());
    }

    /// <summary>
    /// Each one-second beat pairs a sound state, a text value and an animation trigger: 3, 2, 1,
    /// then Go. At Go the HUD fades in and the race starts, and half a second later the stats
    /// window flag is set and the text is cleared.
    /// </summary>
    private IEnumerator CountDownToRace()
    {
        yield return new WaitForSeconds(1f);
        BlackImage.gameObject.SetActive(false);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.THREE);
        CountDownText.text = "3";
        CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
        yield return new WaitForSeconds(1f);
        CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TWO);
        CountDownText.text = "2";
        yield return new WaitForSeconds(1f);
        CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ONE);
        CountDownText.text = "1";
        yield return new WaitForSeconds(1f);
        fadeInOut.CrossFade(handle.Text, handle.Images, 1f, 1f);
        CountDownText.GetComponent<Animator>().SetTrigger("PlayOnce");
        
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GOSOUND);
        CountDownText.text = "Go";
        // The race starts on "Go", so the player can move as the word appears.
        StartRace();
        yield return new WaitForSeconds(0.5f);
        StatsWindows.bToa = true;
        CountDownText.text = string.Empty;
    }

    private void StartRace()
    {
        EnablePlayer(true);
        EnableAIMapDots();
        StableDoorOpening();
    }

    /// <summary>
    /// when user presses skip button then calling the methods to switch to the game play mode.
    /// </summary>
    public void SkipButton()
    {
        // Stops the camera run before it starts if skip comes within the first 0.5 seconds;
        // clearing PlayPreview stops it if it is already moving.
        CancelInvoke("PlayPreviewFunction");
        PlayPreview = false;
        ButtonSkip.interactable = false;
        ButtonSkip.GetComponent<Image>().enabled = false;
        SwitchToPlay();
    }

    private void StableDoorOpening()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DOOROPENING);
        for (int i = 0; i < stableDoors.Length; i++)
        {
            // Each door's own Update swings it once this flag is set.
            stableDoors[i].openDoor = true;
        }
    }

    private void StablerPosition()
    {
        // StablePositionPerLevel needs an entry for every level index.
        Stable.position = StablePositionPerLevel[UserPrefs.currentLevel].position;
        Stable.rotation = StablePositionPerLevel[UserPrefs.currentLevel].rotation;
    }

    /// <summary>
    /// Gettting different set of points for different levels.
    /// </summary>
    private void PreviewPerLevel()
    {
        // Replaces PointGroup with the children of this level's preview parent; at least one
        // waypoint is required because element 0 is read next.
        PointGroup = refObj.GetPoints(PreviewPointsParent[UserPrefs.currentLevel], PointGroup);

        MainCamera.position = PointGroup[0].position;
        MainCamera.rotation = PointGroup[0].rotation;
    }

    /// <summary>
    /// ai dots are enabled when the race starts.
    /// </summary>
    private void EnableAIMapDots()
    {
        for (int i = 0; i < AIPlayerDots.Length; i++)
        {
            AIPlayerDots[i].enabled = true;
        }
    }
}
