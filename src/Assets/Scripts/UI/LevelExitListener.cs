/*
 * Drives the in-level pause/exit panel. When it appears it fades in its child graphics, sets the
 * sound and music toggle sprites from UserPrefs, hides the HUD, disables the DragonController,
 * mutes audio and sets Time.timeScale to 0. The same component sits on several buttons. Start and
 * BtnOnClick read the GameObject's name to pick per-button behaviour, while the other public
 * methods are wired to specific buttons. Every way out first re-applies the saved sound and music
 * prefs through SoundManager, so toggles changed with SetSound or SetMusic while paused only take
 * effect on leaving. Paths that return to play undo each pause step and destroy the
 * LevelExit-tagged panel; the other paths load MenuScene or reload the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class LevelExitListener : MonoBehaviour
{
    GameObject manager;
    Refrences refObj;
    Scrollbar TiltSensitivityBar;
    Image[] Images;
    Text[] Text;
    FadeInOut fadeInOut;
    EventHandler handle;
    public Text ObjectiveText;
    GameObject btnMusic;
    GameObject btnSound;
    ReferenceScript references;
    public Animator MainPanel;

    void Awake()
    {
		// Awake finds every dependency by tag, so the Hud, Manager, btnMusic and btnSound objects
		// must already exist in the scene when this panel is spawned.
		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        Images = GetComponentsInChildren<Image>();
        Text = GetComponentsInChildren<Text>();
        fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
        fadeInOut.CrossFade(Text, Images, 0.0f, 0.0f);
        fadeInOut.CrossFade(Text, Images, 1.0f, 0.5f);
        TiltSensitivityBar = gameObject.GetComponentInChildren<Scrollbar>();
        btnMusic = GameObject.FindWithTag("btnMusic");
        btnSound = GameObject.FindWithTag("btnSound");
        // Reuses a Referrer object if one is tagged, otherwise loads the Referrer prefab from
        // Resources, so the sprite lookups below have a ReferenceScript to read in both cases.
        if (GameObject.FindWithTag("Referrer") == null)
        {
            GameObject refer = (GameObject)Instantiate(Resources.Load("Referrer"));
            references = refer.GetComponent<ReferenceScript>();
        }
        else
        {
            references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        }

        // The toggle sprites mirror the saved prefs at spawn; SetSound and SetMusic keep them in
        // step afterwards.
        if (!UserPrefs.isSound)
        {
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
        }
        else
        {
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
        }
        if (!UserPrefs.isMusic)
        {
            btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
        }
        else
        {
            btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
        }
    }

    // Use this for initialization
    void Start()
    {
		// Stops player control while paused; BtnOnClose and the resume branch of BtnOnClick turn
		// it back on.
		GameObject.FindWithTag("Player").GetComponent<DragonController>()?.enabled = false;
        // Career mode shows the current level's entry from Constants.Hurdles_per_Level, indexed by
        // the zero-based UserPrefs.currentLevel. Free mode shows a fixed label, and any other mode
        // leaves the text as authored.
        if (ObjectiveText != null && Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            ObjectiveText.text = "" + Constants.Hurdles_per_Level[UserPrefs.currentLevel];
        }
        else if (ObjectiveText != null && Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            ObjectiveText.text = "Survival";
        }
        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        refObj.ShowHudAndControls(false,0.0f);

        manager = GameObject.FindWithTag("Manager");
        // Start runs on every instance of this component. These name checks let only the cancel
        // button log the exit-start event and enable the background, and only the restart button
        // show the level-end ad.
        if(this.name.Equals("btnCancel")){
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:LevelExitStart");
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
        }
        if(this.name.Equals("btn_Restart")){
            SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        }
        // Sound and music are muted only if currently enabled. The exit handlers later set each
        // one from the prefs, not from what was muted here.
        Variables.isPaused = true;
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        // Freezes scaled time. The handlers that resume play or load MenuScene set it back to 1
        // first, because Time.timeScale is global and survives a scene load.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Applies the saved audio prefs and unfreezes time, then forks on mode. Free mode marks free
    /// play as used, saves, flags isFreeModeQuit and hands off to Refrences.LevelCompleted before
    /// removing the panel. Career mode returns to the mode selection menu in MenuScene.
    /// </summary>
    public void onHomeBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        Time.timeScale = 1;
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        if (Variables.currentModeType.Equals(Variables.ModeType.FREEMODE))
        {
            UserPrefs.isFreeModeAllowedToPlay = false;
            UserPrefs.Save();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:FreeModeEnded");
            Variables.isFreeModeQuit = true;
            GameObject.FindWithTag("Manager").GetComponent<Refrences>().LevelCompleted();
            if (GameObject.FindWithTag("LevelExit"))
            {
                Destroy(GameObject.FindWithTag("LevelExit"));
            }
        }
        else if (Variables.currentModeType.Equals(Variables.ModeType.CAREERMODE))
        {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MODESELECTIONMENU);
			Application.LoadLevel("MenuScene");
        }
    }
    /// <summary>
    /// Restarts the level through the loading screen. The LoadScene coroutine is started on this
    /// MonoBehaviour, so it stops if this GameObject is destroyed or deactivated before the
    /// coroutine finishes.
    /// </summary>
    public void onRetryBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        Instantiate(Resources.Load("uGUIMenus/Loading"));
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
        refObj.setMissionType();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
            StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));
        
    }

    /// <summary>
    /// Leaves the level for the main menu. It re-applies the audio prefs, runs the panel CrossFade
    /// again with 1.0 and 0.5, unfreezes time, shows the ad, sets MAINMENU and loads MenuScene.
    /// </summary>
    public void onNextBtnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        fadeInOut.CrossFade(Text, Images, 1.0f, 0.5f);
        Time.timeScale = 1;
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
            Application.LoadLevel("MenuScene");
        
    }

    /// <summary>
    /// Resumes play by undoing the pause steps from Start: player control, timeScale and isPaused.
    /// PauseResume is asked to unfreeze and resume when the Manager has one, then the HUD is shown,
    /// the panel destroyed and GAMEPLAY set.
    /// </summary>
    public void BtnOnClose()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
		// Requires a Player-tagged object carrying a DragonController.
		GameObject.FindWithTag("Player").GetComponent<DragonController>().enabled = true;
        Time.timeScale = 1;
        Variables.isPaused = false;
        if (manager.GetComponent<PauseResume>())
        {
            manager.GetComponent<PauseResume>().UnFreeze();
            manager.GetComponent<PauseResume>().resumeGame();
        }
        refObj.ShowHudAndControls(true,1.0f);
        Destroy(GameObject.FindWithTag("LevelExit"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
    }

    /// <summary>
    /// Toggles only the saved pref and the button sprite. The mute state set in Start stays as it
    /// is until an exit handler re-applies the prefs.
    /// </summary>
    public void SetSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        if (UserPrefs.isSound)
        {
            UserPrefs.isSound = false;
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
        }
        else
        {
            UserPrefs.isSound = true;
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
        }
        UserPrefs.Save();
    }

    /// <summary>
    /// Same toggle as SetSound, applied to music and its sprites.
    /// </summary>
    public void SetMusic()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        if (UserPrefs.isMusic)
        {
            UserPrefs.isMusic = false;
            btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
        }
        else
        {
            UserPrefs.isMusic = true;
            btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
        }
        UserPrefs.Save();
    }

    /// <summary>
    /// Shared handler whose action is chosen by this GameObject's name. btn_Resume and No_Btn
    /// resume play, btn_Restart reloads the level scene, btn_Home goes to the main menu, and
    /// btn_LevelSelection only unfreezes time and sets MAINMENU. Any other name just re-applies the
    /// audio prefs.
    /// </summary>
    public void BtnOnClick()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }
        if (this.name.Equals("btn_Resume") || this.name.Equals("No_Btn"))
        {
            refObj.Player.GetComponent<DragonController>().enabled=true;
            Time.timeScale = 1;
            Variables.isPaused = false;
            MainPanel.SetBool("GoBack",true);
            refObj.ShowHudAndControls(true,1.0f);
            Destroy(GameObject.FindWithTag("LevelExit"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
        }
        else if (this.name.Equals("btn_Restart"))
        {
            SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
            Time.timeScale = 1;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            Variables.isPaused = false;
            // Application.LoadLevel loads the scene once the current frame ends, so the state
            // change and setMissionType after it still run in this frame.
            Application.LoadLevel("Dragon Sim Life Env2");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			refObj.setMissionType();
        }
        else if (this.name.Equals("btn_Home"))
        {
            SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
            Variables.isPaused = false;
            Destroy(GameObject.FindWithTag("LevelExit"));
            manager.GetComponent<PauseResume>().UnFreeze();
            manager.GetComponent<PauseResume>().resumeGame();
            Time.timeScale = 1;
            // The state is set to NONE before the load, and the click sound is attached to the
            // MAINMENU change after LoadLevel, which still runs in this frame.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            Application.LoadLevel("MenuScene");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
        }
        else if (this.name.Equals("btn_LevelSelection"))
        {
            // Only unfreezes time and changes state. This branch loads no scene and does not
            // destroy the panel.
            Time.timeScale = 1;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
        }
    }


    /// <summary>
    /// Scrollbar.value runs from 0 to 1, so turnSpeed is set within that range; a bar at its
    /// midpoint gives 0.5.
    /// </summary>
    public void TiltSensitivityChanged()
    {
        refObj.Player.GetComponent<PlayerController>().turnSpeed = TiltSensitivityBar.value;
    }

    public void CrossFadeAlpha()
    {

    }
}
