/*
 * Drives the main menu. On Awake it makes sure per-level star prefs exist, fills each level's star
 * image from them, gathers every child Image and Text for fading, and hides the free mode lock
 * once enough levels are unlocked. Button handlers log a design event and mostly request a click
 * sound through GameManager. They then open an external link, set a mode flag and advance through
 * MenuManager, or spawn a prefab from Resources. Awake must run first, since onBackBtnClick reuses
 * the fadeInOut reference and the Images and Text arrays it collects.
 */
using UnityEngine;
using UnityEngine.UI;

//---------------------------------------
//Main Menu Listener class allows
//representing UIs and onCLickEvents
//respectively
//---------------------------------------
public class MainMenuListener : MonoBehaviour
{
    [HideInInspector]
    public Image[] Images;

    [HideInInspector]
    public Text[] Text;
    FadeInOut fadeInOut;
   public Image[] BrightStarsForAllLevels;
    public Image freemode_lock_image;

    /// <summary>
    /// Fill fractions for the star image, one per earned star count; ApplyStarValues gives 0 stars
    /// an empty fill.
    /// </summary>
    float OneStarValue=0.354f;
    float TwoStarValue=0.649f;
    float ThreeStarValue=1.0f;

    void Awake()
    {

        // When no Level1Stars key is stored, the current values are saved as they are. Otherwise
        // the stored values are loaded, then saved again, so ApplyStarValues below reads them.
        if (!PlayerPrefs.HasKey("Level1Stars"))
        {
            UserPrefs.LevelsPrefsSave();
        }
        else
        {
            UserPrefs.LevelsPrefsLoad();
            UserPrefs.LevelsPrefsSave();
        }
        ApplyStarValues();
        SingeltonBase<SoundManager>.Instance.stopRunSound();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Start");  

        Images = GetComponentsInChildren<Image>();
        Text= GetComponentsInChildren<Text>();
        // Needs an object tagged Referrer that carries FadeInOut; FindWithTag returns null
        // otherwise, and the next line throws.
        fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
        fadeInOut.CrossFade(Text, Images, 0.0f, 0.0f);
        fadeInOut.CrossFade(Text, Images, 1.0f, 0.0f);

        // Free mode opens once the first entry of unlockLevelsArrays exceeds 6: 7 hides the lock,
        // 6 keeps it. onFreeModeBtnClick uses the same test.
        if (UserPrefs.unlockLevelsArrays[0] > 6)
        {
            freemode_lock_image.enabled = false;
        }
    }

    void SetActiveSplash()
    {
    }



    //------------------------------------------
    // Free mode and Video related Images & functions
    //------------------------------------------
    public void onFreeModeBtnClick()
    {
       
       
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:FreeMode");

            if (UserPrefs.unlockLevelsArrays[0] > 6)
            {
                Variables.currentModeType = Variables.ModeType.FREEMODE;
                SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            }
            else
            {
                Instantiate(Resources.Load("uGUIMenus/VideoAdConfirmation"));
            }
    }
    public void onFreeCoinsBtnClick()
    {
        // Clears all four ad source flags first, so only the free coins flag is left set when the
        // ad is shown.
        setVideoAdVariables();
        Variables.isFreeCoinsBtnSource = true;
        UnityAdsHelper.ShowAd("rewardedVideoZone");

    }
	public void onMoreGamesBtnClick()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:MoreGames");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MoreGames();
	}
	public void onTwitterBtnClick()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Twitter");  

 		ShowTwitter();
	}
	public void onFacebookBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Facebook");

		ShowFacebook ();
	}
	public void onPlayBtnClick()
	{
        
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Play");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	}
	public void onBackBtnClick()
	{
            GameObject levelObjective = GameObject.FindWithTag("LevelObjective");
            if (levelObjective != null)
            {
                Destroy(levelObjective);
            }
        
        // Saves prefs before leaving the menu, then fades the gathered UI with 0.5 as the last
        // CrossFade argument.
        UserPrefs.Save();
        
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();

        fadeInOut.CrossFade(Text, Images, 0.0f, 0.5f);
    }

	public void onSettingsBtnClick()
	{
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Settings");
        ShowSettingMenu();
	}
	public void ShowFacebook()
	{
		UserPrefs.isFbFan = true;
		Application.OpenURL("http://www.facebook.com/100000000000001");
	}


	public void ShowTwitter()
	{
		UserPrefs.isTwitterAnnouncer = true;
		Application.OpenURL("http://www.twitter.com/Brilaro");
	}

	public void ShowSettingMenu()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
	}
	public void MoreGames()
	{
		// Chooses the store link by UserPrefs.isAmazonBuild.
		if(UserPrefs.isAmazonBuild)
		{
			Application.OpenURL("amzn://apps/android?s=com.brilaro");

		}
		else{
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Brilaro,+Inc.+(Ticker:+EXMP)");

        }
    }

    void setVideoAdVariables()
    {
        Variables.isFreeModeBtnSource = false;
        Variables.isPlayerUnlockBtnSource = false;
        Variables.isFreeCoinsBtnSource = false;
        Variables.isLevelUnlockBtnFreeSource = false;
    }

	void Update()
	{
		// Runs every frame, so the run sound stays stopped for as long as this menu is active.
		SingeltonBase<SoundManager>.Instance.stopRunSound();
	}

    void ApplyStarValues()
    {
        // Indexes UserPrefs.LevelsStars with the image index, so it must hold at least as many
        // entries as BrightStarsForAllLevels. Counts outside 0–3 leave that image's fill
        // unchanged; for example, 2 stars gives a fill of 0.649.
        for(int i=0;i<BrightStarsForAllLevels.Length;i++)
        {
           if(UserPrefs.LevelsStars[i]==0)
            {
                BrightStarsForAllLevels[i].fillAmount = 0.0f;
            }
           else if(UserPrefs.LevelsStars[i] == 1)
            {
                BrightStarsForAllLevels[i].fillAmount = OneStarValue;
            }
            else if (UserPrefs.LevelsStars[i] == 2)
            {
                BrightStarsForAllLevels[i].fillAmount = TwoStarValue;
            }
            else if (UserPrefs.LevelsStars[i] == 3)
            {
                BrightStarsForAllLevels[i].fillAmount = ThreeStarValue;
            }
        }
    }
}
