/*
 * Turns GameManager state changes into overlay menus. SwitchMenu first removes the menu belonging
 * to GameManager's previous state, then loads and instantiates the prefab for the new state from
 * Resources under uGUIMenus. Removal works by tag, so each prefab must carry the tag that
 * DestroyPreviousMenu looks for; states with no case there leave their menu in place. A few states
 * are conditional or show nothing: GAMEPLAY and BUYMOREHINTS spawn no prefab, RATEUS and STORE can
 * be skipped, and TUTORIAL may push GameManager straight to GAMEPLAY instead.
 */
using UnityEngine;

/// <summary>
/// Sub menu manager.             
/// 
/// All the available sub menus and the responsible prefab for that are placed here.
/// In order to start any menu from this scene.      
/// we should call SwitchMenu() function.        
/// </summary>       
public class SubMenuManager : SingeltonBase<SubMenuManager> {

	// Use this for initialization
	void Start ()
	{
 
	}
	
	// Update is called once per frame
	void Update ()
	{
 
	}
    /// <summary>
    /// Switchs the menu.
    /// </summary>
    /// <param name="currentGameState">Current game state.</param>
	public void SwitchMenu(GameManager.GameState currentGameState) 
	{	
        // Destroying before instantiating matters when the new prefab carries the same tag as the
        // old one, as with LEVELSKIP and LOCKEDLEVELUNLOCK, which both load LockedLevelSkip.
        // Searching after instantiating could hit the new instance instead of the old one.
        DestroyPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        
		// For example, going from STORE to LEVELSETTINGS destroys the StoreMenu-tagged object,
		// then instantiates the LevelSettings prefab.
		switch(currentGameState)
		{
            case GameManager.GameState.LEVELCOMPLETE:
           
                    Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
            break;
           
            case GameManager.GameState.LEVELFAIL:

                    Instantiate(Resources.Load("uGUIMenus/LevelFail"));
            break;

            case GameManager.GameState.CRASHED:
                    Instantiate(Resources.Load("uGUIMenus/LevelCrash"));
                break;

            case GameManager.GameState.LEVELSKIP:
                    Instantiate(Resources.Load("uGUIMenus/LockedLevelSkip"));
                break;

            case GameManager.GameState.OUTOFCOINS:
                    Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins"));                
                break;

            case GameManager.GameState.TIMEOVER:
                    Instantiate(Resources.Load("uGUIMenus/LevelOutOfFuel"));
                break;

            case GameManager.GameState.RATEUS:
                // Shown only while UserPrefs.isRatesUS is false; once it is set, RATEUS produces
                // no menu.
                if (!UserPrefs.isRatesUS)
                    Instantiate(Resources.Load("uGUIMenus/RateUsConfirmation"));
                break;
       
            case GameManager.GameState.LEVELSETTINGS:
                    Instantiate(Resources.Load("uGUIMenus/LevelSettings"));
                break;

            case GameManager.GameState.PAUSEMENU:
                    Instantiate(Resources.Load("uGUIMenus/PauseMenu"));
                break;

            case GameManager.GameState.THANKYOU:
                    Instantiate(Resources.Load("uGUIMenus/LevelThankyou"));
                break;

            case GameManager.GameState.EPISODEUNLOCK:
                    Instantiate(Resources.Load("uGUIMenus/LevelUnlockEpisode"));
                break;

            case GameManager.GameState.STORE:
                    // Coming back from THANKYOU skips spawning the store, but Store:Open is logged
                    // either way.
                    if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.THANKYOU)
                        Instantiate(Resources.Load("uGUIMenus/StoreMenu"));
                    
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Open");  
                
                break;
            // GAMEPLAY only clears the previous menu; no overlay is spawned.
            case GameManager.GameState.GAMEPLAY:
                break;

            case GameManager.GameState.UNLOCKALLLEVELS:
                    Instantiate(Resources.Load("uGUIMenus/UnlockAllLevels"));
                break;

            case GameManager.GameState.LOCKEDLEVELUNLOCK:
                    Instantiate(Resources.Load("uGUIMenus/LockedLevelSkip"));
                break;
            // PAUSED loads the ParkingAchieved prefab, not PauseMenu, which belongs to PAUSEMENU.
            case GameManager.GameState.PAUSED:
                    Instantiate(Resources.Load("uGUIMenus/ParkingAchieved"));
            break;
            case GameManager.GameState.TUTORIAL:
                // The instruction is spawned only when accelerometerFactor is exactly 1 and no
                // AttackInstruction-tagged object exists. In any other case GameManager is asked
                // to move on to GAMEPLAY with a click sound, so a second TUTORIAL request can't
                // stack a duplicate.
                if(UserPrefs.accelerometerFactor==1 && GameObject.FindWithTag("AttackInstruction")==null)
                    Instantiate(Resources.Load("uGUIMenus/AttackInstruction"));
                else
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
                break;
            // Unlike TUTORIAL, this case spawns the instruction with no duplicate check.
            case GameManager.GameState.ATTACKINSTRUCTIONS:
                Instantiate(Resources.Load("uGUIMenus/AttackInstruction"));
                break;
            case GameManager.GameState.BUYMOREHINTS:
                break;
            default:
			break;
		}
	}
	/// <summary>
	/// Each case finds the previous menu by its tag and destroys it; Unity's Destroy takes effect
	/// at the end of the frame, not immediately.
	/// </summary>
	public void DestroyPreviousMenu(GameManager.GameState previousGameState)
	{
		switch(previousGameState)
		{
			// LEVELCOMPLETE and RATEUS leave their menus alone here. States with no case, such as
			// LEVELFAIL, PAUSED, TUTORIAL and ATTACKINSTRUCTIONS, fall to default and likewise
			// destroy nothing.
			case GameManager.GameState.LEVELCOMPLETE:
				break;
            case GameManager.GameState.CRASHED:

                GameObject crashMenu = GameObject.FindWithTag("LevelCrash");
                if (crashMenu!=null)
                {
                    Destroy(crashMenu);
                }
                break;
            case GameManager.GameState.LEVELSKIP:

                GameObject lockedLevel = GameObject.FindWithTag("LockedLevelSkip");
                if (lockedLevel!=null)
                {
                    Destroy(lockedLevel);
                }

                break;

            case GameManager.GameState.OUTOFCOINS:

                    GameObject outOfCoins = GameObject.FindWithTag("LevelOutOfCoins");
                    if (outOfCoins != null)
                    {
                        Destroy(outOfCoins);
                    }
                
                break;

            case GameManager.GameState.TIMEOVER:

                // The TIMEOVER menu is the LevelOutOfFuel prefab, found by that tag.
                GameObject gameOver = GameObject.FindWithTag("LevelOutOfFuel");
                if (gameOver!=null)
                {
                    Destroy(gameOver);
                }

                break;
            case GameManager.GameState.RATEUS:
                break;
            case GameManager.GameState.LEVELSETTINGS:
                    GameObject settingsMenu = GameObject.FindWithTag("LevelSettings");
                    if (settingsMenu != null)
                    {
                        Destroy(settingsMenu);
                    }
                break;

            case GameManager.GameState.PAUSEMENU:

                    // The pause menu is looked up by the LevelExit tag, so it is removed only if
                    // the PauseMenu prefab carries that tag.
                    GameObject pauseMenu = GameObject.FindWithTag("LevelExit");
                    if (pauseMenu != null)
                    {
                        Destroy(pauseMenu);
                    }
                break;
                
             case GameManager.GameState.THANKYOU:
                    
                    GameObject levelThankyou = GameObject.FindWithTag("LevelThankyou");
                    if (levelThankyou!=null)
                        Destroy(levelThankyou);

                break;

            case GameManager.GameState.EPISODEUNLOCK:

                    GameObject episodeUnlock = GameObject.FindWithTag("LevelUnlockEpisode");
                    if (episodeUnlock != null)
                    {
                        Destroy(episodeUnlock);
                    }

                break;
            case GameManager.GameState.STORE:

                    GameObject storeMenu = GameObject.FindWithTag("StoreMenu");
                    if (storeMenu != null)
                    {
                        Destroy(storeMenu);
                    }

                break;

            case GameManager.GameState.UNLOCKALLLEVELS:

                    GameObject unlockLevels = GameObject.FindWithTag("UnlockAllLevels");
                    Destroy(unlockLevels);
                
                break;

            // Like LEVELSKIP, this looks for LockedLevelSkip, matching the shared prefab both
            // states spawn.
            case GameManager.GameState.LOCKEDLEVELUNLOCK:

                    GameObject lockedLevelSkip = GameObject.FindWithTag("LockedLevelSkip");
                    Destroy(lockedLevelSkip);

                break;


            default:
			break;
		}
	}
    /// <summary>
    /// Has an empty body; calling it changes nothing.
    /// </summary>
    public void EnableBackground()
    {
    }

}
