/*
 * Drives the level selection menu: on start it loads saved progress, enables level buttons up to
 * the current episode's unlock count, and places a glow highlight on the current level. Pressing a
 * level sets UserPrefs.currentLevel and fills in the level type and mission count through
 * setMissionType. It then either opens the objective popup or, for the first locked level,
 * switches the game to the unlock state. Arrow buttons page the levels container sideways, with
 * arrowCount tracking the page, and progress and coins are read from the static UserPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Last level selection menu listener.        
/// 
/// This class controls the last level selection menu dynamically.
/// It starts this menu from un-locked last level and also enables levels when user unlocks them.
/// 
/// </summary>        
public class LevelSelectionMenuListener : MonoBehaviour {

    /// <summary>
    /// Indexed by level number from 0; checkLevelStatus touches indices up to 17, so at least 18
    /// buttons are expected, each with a first child that is shown only while the level is locked.
    /// </summary>
    public Button[] levelButtons;
   
    public GameObject nextArrow;
    public GameObject previousArrow;
    public GameObject levelsContainer;
    public Text coins;

    public Image glowImage;

    /// <summary>
    /// Current page of the levels grid, from 0 to 3; NextOnCLick and PreviousOnCLick keep it in
    /// step with the container offset and the arrows.
    /// </summary>
    int arrowCount;
    float gridMovingFactor;

    Camera ParticlesCamera;
    void Awake()
    {
        // Requires a scene object named ParticleCamera, and the canvas on this object renders
        // through that camera.
        ParticlesCamera = GameObject.Find("ParticleCamera").GetComponent<Camera>();
        GetComponent<Canvas>().worldCamera= ParticlesCamera;
    }


    void Start()
	{
		// Prefs must be loaded before setLevelButtons reads unlock counts, coins and the current
		// level.
		UserPrefs.Load ();
		setLevelButtons ();
	}
	public void setLevelButtons()
	{
		checkLevelStatus ();
		arrowCount = 0;
        gridMovingFactor = 1280.0f;
        previousArrow.SetActive(false);
        // Once more than six levels of the first episode are unlocked, the free mode lock image on
        // the sibling MainMenuListener is hidden.
        if (UserPrefs.unlockLevelsArrays[0] > 6)
        {
            GetComponent<MainMenuListener>().freemode_lock_image.enabled= false;
        }


        // Both outer branches put the glow on the current level's button, and only a level of zero
        // or below reaches button 0. Example: with 5 unlocked and level 2, 2 >= 4 fails and 2 <= 0
        // fails, so the glow goes to button 2.
        if (UserPrefs.currentLevel>=UserPrefs.unlockLevelsArrays[0]-1)
        {
            glowImage.transform.position = levelButtons[UserPrefs.currentLevel].transform.position;
        }
        else if(UserPrefs.currentLevel<=0)
        {
            glowImage.transform.position = levelButtons[0].transform.position;
        }
        else
        {
            glowImage.transform.position = levelButtons[UserPrefs.currentLevel].transform.position;
        }


    }

	/// <summary>
	/// Pages forward once for each threshold of 6, 12 and 18 that the first episode's unlock count
	/// exceeds. Example: 14 unlocked passes 6 and 12, so two calls land on page 2, each also
	/// playing the click sound.
	/// </summary>
	void setCurrentLevelScreen()
	{
		if (UserPrefs.unlockLevelsArrays [0] > 6) {
			NextOnCLick();
		}
		
		if (UserPrefs.unlockLevelsArrays [0] > 12) {
			NextOnCLick();
		}
		
		if (UserPrefs.unlockLevelsArrays [0] > 18) {
			NextOnCLick();
		}	

	}

	public void onLevelBtnClick(int levelNumber)
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

        // Set before setMissionType, which reads currentLevel to pick the level type and the
        // mission count.
        UserPrefs.currentLevel = levelNumber;
        glowImage.transform.position = levelButtons[UserPrefs.currentLevel].transform.position; 
         SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSelectionMenu::Level"+ UserPrefs.currentLevel);

        setMissionType();
        // unlockLevelsArrays is indexed by episode minus one and holds the number of open levels.
        // Example: with 4 open, levels 0 to 3 get a fresh objective popup, level 4 goes to the
        // unlock state, and higher levels get only the sound, glow, log and mission setup.
        if (UserPrefs.currentLevel < UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
        {
            if (GameObject.FindGameObjectWithTag("LevelObjective"))
            {
                Destroy(GameObject.FindGameObjectWithTag("LevelObjective"));
            }
            Instantiate(Resources.Load("uGUIMenus/LevelObjective"));
        }
        else if (levelNumber == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
        {
            UnlockCurrentLevel();
        }
    }

    //==========================================
    // Handling Back Button
    //==========================================
    public void onBackBtnClick()
	{
		MenuManager.Instance.SwitchPreviousMenu();
	}
	//==========================================
	// Handling Store Button
	//==========================================
	public void onStoreBtnClick()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Levels:CoinsStore");  

        Destroy(GameObject.FindGameObjectWithTag("MainMenu"));
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		
	}

	public void NextOnCLick()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // Advances until page 3, and moving from page 2 to 3 hides the next arrow. Example:
        // starting at anchored x 0, three presses reach x -3840.
        if (arrowCount<3)
		{

            if (arrowCount == 2)
                nextArrow.SetActive(false);
           
            previousArrow.SetActive(true);
            arrowCount++;

			RectTransform gridRelPos=levelsContainer.GetComponent<RectTransform>();
			gridRelPos.anchoredPosition=new Vector2(gridRelPos.anchoredPosition.x-gridMovingFactor, 0);
		}

	}
	
	public void PreviousOnCLick()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // Moving from page 1 to 0 hides the back arrow, and each step shifts the grid right by the
        // page width, undoing one NextOnCLick.
        if (arrowCount>=0)
		{
            if (arrowCount == 1)
                previousArrow.SetActive(false);
             
            nextArrow.SetActive(true);
            arrowCount--;

			RectTransform gridRelPos=levelsContainer.GetComponent<RectTransform>();
			gridRelPos.anchoredPosition=new Vector2(gridRelPos.anchoredPosition.x+gridMovingFactor, 0);
		}
	}



    //========================================================
    // Location check on whether to show selection buttons
    //========================================================
    /// <summary>
    /// Checks status of the each and every level in this episode.
    /// </summary>
    void checkLevelStatus()
	{
		updateCoins ();

        // Levels below the episode's unlock count become tappable, with their first child hidden.
        for (int i=0; i<UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]; i++)
        {
            levelButtons[i].interactable=true;
            levelButtons[i].transform.GetChild (0).gameObject.SetActive (false);

        }//_End of for loop

        // Example: with 4 unlocked, button 4 stays tappable so it can start the unlock flow in
        // onLevelBtnClick, buttons 5 to 17 are disabled, and buttons 4 to 17 all show their first
        // child.
        for (int i = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] ; i < 18 ; i++)
		{

            if(i== UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1])
            {
                levelButtons[i].interactable = true;
            }
            else
            {
                levelButtons[i].interactable = false;
            }
                
             levelButtons[i].transform.GetChild (0).gameObject.SetActive (true);

        }//_End of for loop

    }

    void UnlockAllLevel()
    {

            // Goes to the unlock-all state with at least 499 coins, and otherwise to the
            // out-of-coins state.
            if (UserPrefs.totalCoins >= 499)
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKALLLEVELS);
            else
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);
    }

    void UnlockCurrentLevel()
    {

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOCKEDLEVELUNLOCK);
    }


    //========================================================
    // Coins Update
    //========================================================
    /// <summary>
    /// Updates the coins value fetched from prefs file.
    /// </summary>
    void updateCoins()
	{
		coins.text= UserPrefs.totalCoins.ToString();
	}


    public static void setMissionType()
    {
        // Maps levels 0 to 17 to a level type, and any other value leaves currentLevelType as it
        // was. Example: level 6 gives AIDragons.
        if (UserPrefs.currentLevel == 0)
        {
            Variables.currentLevelType = Variables.LevelType.Props;
        }
        else if (UserPrefs.currentLevel == 1)
        {
            Variables.currentLevelType = Variables.LevelType.Monsters;
        }
        else if (UserPrefs.currentLevel == 2)
        {
            Variables.currentLevelType = Variables.LevelType.Archers;
        }
        else if (UserPrefs.currentLevel == 3)
        {
            Variables.currentLevelType = Variables.LevelType.NormalHuman;
        }
        else if (UserPrefs.currentLevel == 4)
        {
            Variables.currentLevelType = Variables.LevelType.Monsters;
        }
        else if (UserPrefs.currentLevel == 5)
        {
            Variables.currentLevelType = Variables.LevelType.Archers;
        }
        else if (UserPrefs.currentLevel == 6)
        {
            Variables.currentLevelType = Variables.LevelType.AIDragons;
        }
        else if (UserPrefs.currentLevel == 7)
        {
            Variables.currentLevelType = Variables.LevelType.Monsters;
        }
        else if (UserPrefs.currentLevel == 8)
        {
            Variables.currentLevelType = Variables.LevelType.Monsters;
        }
        else if (UserPrefs.currentLevel == 9)
        {
            Variables.currentLevelType = Variables.LevelType.Props;
        }
        else if (UserPrefs.currentLevel == 10)
        {
            Variables.currentLevelType = Variables.LevelType.Archers;
        }
        else if (UserPrefs.currentLevel == 11)
        {
            Variables.currentLevelType = Variables.LevelType.AIDragons;
        }
        else if (UserPrefs.currentLevel == 12)
        {
            Variables.currentLevelType = Variables.LevelType.Monsters;
        }
        else if (UserPrefs.currentLevel == 13)
        {
            Variables.currentLevelType = Variables.LevelType.NormalHuman;
        }
        else if (UserPrefs.currentLevel == 14)
        {
            Variables.currentLevelType = Variables.LevelType.Archers;
        }
        else if (UserPrefs.currentLevel == 15)
        {
            Variables.currentLevelType = Variables.LevelType.Monsters;
        }
        else if (UserPrefs.currentLevel == 16)
        {
            Variables.currentLevelType = Variables.LevelType.AIDragons;
        }
        else if (UserPrefs.currentLevel == 17)
        {
            Variables.currentLevelType = Variables.LevelType.Archers;
        }
        // The mission count comes from a table indexed by episode minus one and level number, and
        // it is set for every level value.
        Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];


	}


}
