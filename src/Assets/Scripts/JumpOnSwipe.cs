/*
 * Turns an upward swipe into a horse jump. Update reads the second touch when there are two, and
 * otherwise the first, and ignores touches in the outer eighth of the screen on either side. A
 * swipe begins on TouchPhase.Began, counts once it is long enough, points upward and drifts little
 * sideways, and then allows only one jump per touch. jumpPlayer turns gravity off for the jump and
 * re-enables it after 1.18 s. In level 0, a jump also ends the jump tutorial.
 */
using UnityEngine;
public class JumpOnSwipe : MonoBehaviour
{
    PlayerController playerController;
    public float MinSwipeDistance;

    public float SwipeAllowedVariance;

    bool trackSwipe;

    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    bool isJumpSoundPlayable = true;

    // Use this for initialization
    void Start()
    {
        playerController = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        bool jumped = false;
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (Input.touches.Length > 1)
                t = Input.GetTouch(1);
            // The integer bounds keep the middle three quarters of the screen. For example, on an
            // 800-pixel-wide screen only x between 100 and 700 is accepted.
            if (t.position.x > Screen.width / 8)
            {
                if (t.position.x < Screen.width - Screen.width / 8)
                {
                    if (t.phase == TouchPhase.Began)
                    {
                        firstPressPos = new Vector2(t.position.x, t.position.y);
                        trackSwipe = true;

                    }
                    if (t.phase == TouchPhase.Moved)
                    {
                        secondPressPos = new Vector2(t.position.x, t.position.y);
                        currentSwipe = secondPressPos - firstPressPos;
                        // Requires the distance from the start point to exceed MinSwipeDistance, a
                        // positive upward y, and a horizontal drift smaller than
                        // SwipeAllowedVariance. Setting trackSwipe to false afterwards stops
                        // further Moved events in the same touch from jumping again.
                        if (trackSwipe && currentSwipe.magnitude > MinSwipeDistance && currentSwipe.y > 0 && Mathf.Abs(currentSwipe.x) < SwipeAllowedVariance)
                        {
                            jumpPlayer();
                            jumped = true;
                            trackSwipe = false;
                        }

                    }
                    if (t.phase == TouchPhase.Ended)
                    {
                        trackSwipe = false;
                    }
                }
            }
        }
        if (UserPrefs.currentLevel == 0)
        {
            if (jumped)
            {
                // The tutorial counts as passed only while its clone exists. The player controller
                // and Animator are turned back on before the popup is destroyed.
                if (GameObject.Find("JumpTutorial(Clone)") != null)
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:Tutorial:JumpSuccess");
                    playerController.enabled = true;
                    playerController.GetComponent<Animator>().enabled = true;
                    playerController.isTutorialRunning = false;
                    Destroy(GameObject.Find("JumpTutorial(Clone)"));
                }
            }
        }

    }

    public void jumpPlayer()
    {
        SingeltonBase<SoundManager>.Instance.stopRunSound();
        playerController.playerAnimation.JumpAnimation();
        playerController.playerRigidbody.useGravity = false;

        // The neigh sound plays at most once per second, however often jumps happen.
        if (isJumpSoundPlayable)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NEIGHSOUND);
            isJumpSoundPlayable = false;
            Invoke("setIsJumpSoundPlayable", 1);
        }

        // After 1.18 s, adjustCenter turns gravity back on and restarts the run sound that was
        // stopped above.
        Invoke("adjustCenter", 1.18f);
    }

    private void adjustCenter()
    {
        playerController.playerRigidbody.useGravity = true;
        SingeltonBase<SoundManager>.Instance.playRunSound();

    }

    private void setIsJumpSoundPlayable()
    {
        isJumpSoundPlayable = true;
    }
}
