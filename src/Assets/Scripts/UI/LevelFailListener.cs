/*
 * Runs the level-failed panel. On spawn it fades its children in, hides the HUD, marks the level
 * failed and logs the failure with a one-based level number. If sound is on, it also mutes music
 * while keeping effects. Two seconds after Start it freezes time; each button handler sets
 * timeScale back to 1 and, if sound is on, unmutes music. Retry reloads through MenuManager, Home
 * and Upgrade go to MenuScene, and Close only removes the panel. Skip decides through ShowSkipMenu
 * and NextLevel whether to move to the next level or the next episode, or to show a locked-skip
 * prompt. UserPrefs.currentLevel is zero-based and an index of 18 or more takes the episode
 * branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailListener : MonoBehaviour {
    
    GameObject manager;
    Image[] Images;
    Text[] Text;
    FadeInOut fadeInOut;
	Refrences refObj;


    void Awake()
    {
		refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
        Images = GetComponentsInChildren<Image>();
        Text = GetComponentsInChildren<Text>();
        fadeInOut.CrossFade(Text, Images, 0.0f, 0.0f);
        fadeInOut.CrossFade(Text, Images, 1.0f,1.0f);
		// The HUD is hidden with 0.0 as the duration argument, while the panel's own fade uses
		// 1.0.
		refObj.ShowHudAndControls(false,0.0f);
    }

    // Use this for initialization
    void Start()
    {
        manager = GameObject.FindWithTag("Manager");
        Variables.isLevelFail = true;
        // Invoke counts scaled time, so the panel gets two seconds of normal time before
        // FreezeTime sets timeScale to 0.
        Invoke("FreezeTime", 2.0f);
        // currentLevel is zero-based, so a fail on index 4 is logged as GamePlay:LevelFailed5.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFailed" + (UserPrefs.currentLevel + 1));
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.muteMusicExceptEffectSource();
        }
    }

	void FreezeTime()
	{
		Time.timeScale = 0;
	}
    public void onHomeBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        Time.timeScale = 1;
        Destroy(GameObject.FindWithTag("LevelFail"));
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MODESELECTIONMENU);
		Application.LoadLevel("MenuScene");
       
    }

    public void onRetryBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        Time.timeScale = 1;
        Destroy(GameObject.FindWithTag("LevelFail"));
        Destroy(GameObject.FindWithTag("Hud"));
		refObj.setMissionType();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));
    }

    public void onSkipBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        Time.timeScale = 1;
        // timeScale is restored before ShowSkipMenu, because its paths can start gameplay or load
        // a scene.
        ShowSkipMenu();
    }

    public void onUpgradeBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        Time.timeScale = 1;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PLAYERSELECTIONMENU);
		Application.LoadLevel("MenuScene");
    }

    public void onCloseBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        Time.timeScale = 1;
        Destroy(GameObject.FindWithTag("LevelFail"));
    }

    private void switchMenu()
    {
    }

    private void ShowSkipMenu()
    {
        // currentLevel + 1 > 18 holds from index 18 upward. Index 17 gives 18 and stays in the
        // episode; index 18 gives 19 and takes the episode branch.
        if (UserPrefs.currentLevel + 1 > 18)
        {
            // LEVELSKIP is offered only when another episode index exists and that next episode,
            // indexed by the one-based currentEpisode, is still locked. Otherwise the player goes
            // to the main menu.
            if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length && !UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode])
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
            }
            else
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
            }
        }
        else
        {
            // unlockLevelsArrays[currentEpisode - 1] holds the current episode's unlocked count.
            // With index 3 and a count of 5, 4 < 5, so the next level is already open and
            // NextLevel runs at once.
            if (UserPrefs.currentLevel + 1 < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
            {
                NextLevel();
            }
            else
            {
                // The tag check keeps repeated taps from spawning a second LockedLevelSkip prompt.
                if (!GameObject.FindGameObjectWithTag("LockedLevelSkip"))
                {
                    Instantiate(Resources.Load("uGUIMenus/LockedLevelSkip"));
                }
            }
        }
    }


    public void NextLevel()
    {
        if (UserPrefs.currentLevel + 1 > 18)
        {
            if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
            {

                // Unlocks and enters the next episode. currentLevel is reset to 0 here and
                // LevelOfNextEp then increments it, so the new episode starts at index 1.
                UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
                UserPrefs.currentEpisode++;
                UserPrefs.currentLevel = 0;
                UserPrefs.Save();
                LevelOfNextEp();
            }
            else
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
            }
        }
        else
        {
            UserPrefs.currentLevel++;
			refObj.setMissionType();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
            // The new index is already in UserPrefs before setMissionType and the scene load run.
            StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0.0f));
        }
    }

    private void LevelOfNextEp()
    {
        UserPrefs.currentLevel++;
        // With a vehicle menu present, play starts from vehicle selection in MenuScene; otherwise
        // the level scene is loaded straight away.
        if (SingeltonBase<MenuManager>.Instance.isVehicleMenuPresent)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
            StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0.0f));
        }
    }
    private void UnlockNextEpisode()
    {
        // Uses the same threshold as ShowSkipMenu, index 18 or above. It marks the next episode
        // unlocked, sets the finished episode's count to 6 and the new one's to 1, then saves.
        // With currentEpisode 2 it writes unlockLevelsArrays[1] = 6 and unlockLevelsArrays[2] = 1.
        if (UserPrefs.currentLevel >= 18)
        {
            Debug.Log("Next Episode Unlocked");
            if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
            {
                UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
                UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = 6;
                UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode] = 1;
                UserPrefs.Save();
            }
        }
    }

}
