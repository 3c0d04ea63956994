/*
 * Runs the mode selection screen: on Awake it decides whether survival mode is open, shows the
 * coin total and hides the survival lock if it is. Career and survival clicks fade every Text and
 * Image in the scene, set Variables.currentModeType and advance through MenuManager. A click on a
 * locked survival mode spawns the video ad confirmation prefab instead. The other buttons log a
 * design event, request a click sound and open a social link, a tweet popup or a store page.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class ModeSelectionListener : MonoBehaviour {

    [SerializeField]
    Image survivalModeLock;

    [SerializeField]
    Text moneyLabel;

    FadeInOut fadeInOut;

    bool isSurvivalModeUnlocked;
    void Awake()
    {
        fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();

        // Survival mode is open when the first unlock entry exceeds 6 (7 or more) or when
        // UserPrefs.isFreeModeAllowedToPlay is set.
        if (UserPrefs.unlockLevelsArrays[0] > 6)
        {
            isSurvivalModeUnlocked = true;
        }
        else
        {
            isSurvivalModeUnlocked = false;

            if (UserPrefs.isFreeModeAllowedToPlay)
            {
                isSurvivalModeUnlocked = true;
           }
        }

        moneyLabel.text = UserPrefs.totalCoins.ToString();
        UnlockSurvivalMode();
    }

    /// <summary>
    /// Only ever hides the lock; with the flag false, the lock keeps its current state.
    /// </summary>
    public void UnlockSurvivalMode()
    {
        if (isSurvivalModeUnlocked)
        {
            survivalModeLock.enabled = false;
        }
    }

    /// <summary>
    /// Sets the flag as well as hiding the lock, so a later OnSurvivalModeClick proceeds instead of
    /// spawning the ad prompt.
    /// </summary>
    public void AdBasedUnlockSurvivalMode()
    {
        isSurvivalModeUnlocked = true;
        survivalModeLock.enabled = false;
    }
    void HideUI()
    {
        // FindObjectsOfType gathers the active Text and Image components across the whole scene,
        // not just this menu's children.
        Text[] Texts = FindObjectsOfType<Text>();    
        Image[] Images= FindObjectsOfType<Image>();
        fadeInOut.CrossFade(Texts, Images, 0.0f, 1f);
    }
    public void OnCareerModeClick()
    {
        HideUI();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Play");
        Variables.currentModeType = Variables.ModeType.CAREERMODE;
        // Career mode is chosen by moving GameManager to MAINMENU before switching to the next
        // menu.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();

    }

    public void OnSurvivalModeClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        if (isSurvivalModeUnlocked)
        {
            HideUI();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Survival");

            Variables.currentModeType = Variables.ModeType.FREEMODE;
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        }
        else
        {  
            Instantiate(Resources.Load("uGUIMenus/VideoAdConfirmation"));
        }
    }

    public void OnSettingsClick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Settings");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }

    public void OnFacebookClick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Facebook");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        OpenFacebookLink();
    }

    public void OnTwitterClick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Twitter");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        OpenTwitterLogin();
    }

    public void OnMoreGamesClick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:MoreGames");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MoreGamesLink();
    }

    void OpenFacebookLink()
    {
        UserPrefs.isFbFan = true;
        Application.OpenURL("http://www.facebook.com/100000000000001");
    }

    void OpenTwitterLogin()
    {
        SocialManager socialManager = GameObject.FindWithTag("SocialManager").GetComponent<SocialManager>();

        // When logged in, a tweet popup is spawned only if none tagged TweetPopup exists, so
        // repeated clicks don't stack popups. Otherwise a login is started.
        if (socialManager.TwitterIsLoggedIn())
        {
            if (!GameObject.FindWithTag("TweetPopup"))
            {
                Instantiate(Resources.Load("uGUIMenus/TweetPopup"));
            }
        }
        else
        {
            socialManager.TwitterLogin();
        }
    }

    void MoreGamesLink()
    {
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.brilaro");

        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Brilaro,+Inc.+(Ticker:+EXMP)");
        }
    }
}
