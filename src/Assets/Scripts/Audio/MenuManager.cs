/*
 * Drives the menu screens from GameManager's state. StartMenu loads a menu prefab from Resources
 * for the current state. SwitchNextMenu and SwitchPreviousMenu move an index through MenusArray:
 * they set the state from the new prefab's name, instantiate it, and destroy the old menu found by
 * a tag equal to that prefab's name. So MenusArray order, prefab names, GameState names and tags
 * must all agree. In free mode, the menu just after mode selection is skipped in both directions.
 * Escape goes to BackButtonHandling, which closes a popup first, then steps back or quits.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using System;



public class MenuManager : SingeltonBase<MenuManager> {

	public GameObject bullPos;
	/// <summary>
	/// Menu prefabs in navigation order; each name upper-cased must parse as a GameState and must
	/// also be the tag of that menu's instance.
	/// </summary>
	public GameObject[] MenusArray;
	/// <summary>
	/// Index into MenusArray; StartMenu sets 0 for mode selection, 1 for main menu, 2 for player
	/// selection and 3 for level or vehicle selection.
	/// </summary>
	public int currentMenu;
	public bool isVehicleMenuPresent;
	GameObject bullObj;

	// Use this for initialization
	void Start () {
		// Puts the game in mode selection, so a later StartMenu call opens the mode selection
		// menu.
		GameManager.Instance.ChangeState (GameManager.GameState.MODESELECTIONMENU);
	}

	AsyncOperation async;
	private void GoToGamePlay()
	{
		async =  Application.LoadLevelAsync("Dragon Sim Life Env2");

	}

    // Update is called once per frame
    void Update () {
        // Escape is ignored while loading, so a scene load can't be interrupted by back
        // navigation.
        if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.GetCurrentGameState () != GameManager.GameState.LOADING) {

			BackButtonHandling ();


		}
	}

	// Starting Menu At Game Start
	
	public void StartMenu(){
      
        // Each branch picks the prefab by state and keeps currentMenu in step with MenusArray; the
        // store, evolve and family screens leave the index unchanged.
        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MODESELECTIONMENU)
		{
            
			Instantiate(Resources.Load(  "uGUIMenus/ModeSelectionMenu"));
			currentMenu = 0;
		}
		else if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
		{
			Instantiate(Resources.Load(  "uGUIMenus/MainMenu"));
			currentMenu = 1;
		}
		else if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
            Destroy(bullObj);
			Instantiate(Resources.Load(  "uGUIMenus/LevelSelectionMenu"));
			currentMenu = 3;
		}
		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.VEHICLESELECTIONMENU)
		{
			Instantiate (Resources.Load (  "uGUIMenus/PlayerSelectionMenu"));
			currentMenu = 3;
		}
		else if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.STORE)
		{
			Instantiate(Resources.Load( "uGUIMenus/StoreMenu"));
			// Opening the store is also logged as a design event through GAManager.
			GAManager.Instance.LogDesignEvent ("Store:Open");

		}
		else if(GameManager.Instance.GetCurrentGameState () == GameManager.GameState.EVOLVEMENU)
		{
			Instantiate (Resources.Load ("uGUIMenus/EvolveMenu"));
		}
		else if(GameManager.Instance.GetCurrentGameState () == GameManager.GameState.FAMILYMENU)
		{
			Instantiate(Resources.Load("uGUIMenus/FamilyMenu"));
		}

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.PLAYERSELECTIONMENU) {
			currentMenu = 2;
			Instantiate (Resources.Load ("uGUIMenus/PlayerSelectionMenu"));
			GameManager.Instance.ChangeState (GameManager.GameState.PLAYERSELECTIONMENU);
		}
		else
		{
			// Any state not listed falls back to the main menu and sets the state to match.
			currentMenu = 1;
			Instantiate(Resources.Load( "uGUIMenus/MainMenu"));
			GameManager.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}
	}

	// Switching Next Menu
	public void SwitchNextMenu(){
		// In free mode the index moves twice from mode selection; for example, 0 becomes 2,
		// skipping the menu at index 1.
		if (Variables.currentModeType.Equals (Variables.ModeType.FREEMODE) && GameManager.Instance.GetCurrentGameState ().Equals (GameManager.GameState.MODESELECTIONMENU)) {
			currentMenu++;
		}
		currentMenu++;
		// Sets the state from the new prefab's name before the checks below read it.
		ChangeState();
		Instantiate (MenusArray [currentMenu]);

		// After a free-mode jump, both earlier indices are destroyed after one second; for
		// example, from 2 that is indices 0 and 1. Otherwise only the previous menu is removed.
		if (Variables.currentModeType.Equals (Variables.ModeType.FREEMODE) && GameManager.Instance.GetCurrentGameState ().Equals (GameManager.GameState.PLAYERSELECTIONMENU)) {
			Destroy (GameObject.FindWithTag (MenusArray [currentMenu - 2].name), 1);
			Destroy (GameObject.FindWithTag (MenusArray [currentMenu - 1].name), 1);
		} else {
			Destroy (GameObject.FindWithTag (MenusArray [currentMenu - 1].name), 1);
		}
	}

	// Switching Previous Menu
	public void SwitchPreviousMenu(){
		// This mirrors the free-mode skip. From player selection at 2, this decrement and the
		// guarded one below bring the index to 0.
		if(Variables.currentModeType.Equals(Variables.ModeType.FREEMODE) && GameManager.Instance.GetCurrentGameState().Equals(GameManager.GameState.PLAYERSELECTIONMENU))
		{
			currentMenu--;
		}
		// Only this second decrement is guarded, so it never takes the index below zero.
		if (currentMenu > 0) {
			currentMenu--;
		}

		ChangeState();
		Instantiate (MenusArray [currentMenu]);

		// Coming back to mode selection in free mode, the menu two steps ahead is the one on
		// screen, so it is destroyed; otherwise the next index is removed after 0.6 seconds.
		if (Variables.currentModeType .Equals(Variables.ModeType.FREEMODE) && GameManager.Instance.GetCurrentGameState ().Equals (GameManager.GameState.MODESELECTIONMENU)) {
			Destroy (GameObject.FindWithTag (MenusArray [currentMenu + 2].name), 1);
		} else {
			Destroy (GameObject.FindWithTag (MenusArray [currentMenu + 1].name), 0.6f);
		}
	}

    public void ReloadCurrentMenu()
    {
        // Destroys the current menu at once, with no delay, then instantiates a fresh copy from
        // the same prefab.
        Destroy(GameObject.FindWithTag(MenusArray[currentMenu].name));
        Instantiate(MenusArray[currentMenu]);
    }

	public void ChangeState(){
		// Enum.Parse throws if the upper-cased prefab name is not a GameState member. Names that
		// parse but have no case below leave the state as it is.
		GameManager.GameState storeGameState = (GameManager.GameState)Enum.Parse(typeof(GameManager.GameState),MenusArray [currentMenu].name.ToUpper());

		switch(storeGameState){
		
		case GameManager.GameState.MODESELECTIONMENU:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MODESELECTIONMENU);
			break;
		case GameManager.GameState.MAINMENU:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
			break;
		case GameManager.GameState.PLAYERSELECTIONMENU:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PLAYERSELECTIONMENU);
			break;
		case GameManager.GameState.EPISODEMENU:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.EPISODEMENU);
			break;
		case GameManager.GameState.VEHICLESELECTIONMENU:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
			break;
		case GameManager.GameState.LEVELSELECTIONMENU:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSELECTIONMENU);
			break;
		case GameManager.GameState.LOADING:
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
			// Only the loading state triggers a scene load, through the LoadScene coroutine.
			StartCoroutine(LoadScene (0.5f));
			break;
		}
	} 

	/// <summary>
	/// Sets the state directly, without the button click sound the parameterless overload passes.
	/// </summary>
	public void ChangeState(GameManager.GameState state){
		GameManager.Instance.ChangeState (state);
	}

	public void OpenStore(){
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        // Set before Instantiate, so the value is already in place when the store menu's scripts
        // run.
        UserPrefs.currentStoreMenuScreen = 1;
		Instantiate (Resources.Load (  "Menus/StoreMenu"));
		GAManager.Instance.LogDesignEvent ("Store:Open");

	}

	/// <summary>
	/// Failed purchases do nothing. A success refreshes the coin display of the open screen, then
	/// shows the thank-you popup.
	/// </summary>
	public void PurchaseProductResult(string package,bool result){

		if (result) {
			switch (GameManager.Instance.GetCurrentGameState()) {
			case GameManager.GameState.STORE:
				GameObject.FindWithTag("StoreMenu").GetComponentInChildren<StoreMenuListener>().UpdateCoinsGems();
				break;
			case GameManager.GameState.VEHICLESELECTIONMENU:
				Debug.Log ("enter in purchase vehic");
				break;
			case GameManager.GameState.EPISODEMENU:
				Debug.Log ("enter in purchase episdoe");
				break;
			case GameManager.GameState.GAMEPLAY:
				break;
			case GameManager.GameState.PLAYERSELECTIONMENU:
				PlayerSelectionListener playerSelection=GameObject.FindGameObjectWithTag ("PlayerSelectionMenu").GetComponentInChildren<PlayerSelectionListener>();
				playerSelection.SetStats (UserPrefs.playerID);
				playerSelection.UpdateCoins ();
				break;
			default:
				break;
			}
			// The check prevents a second thank-you popup when one is already open.
			if (!GameObject.FindGameObjectWithTag ("LevelThankyou")) {
				Instantiate (Resources.Load ("uGUIMenus/LevelThankyou"));
			}
			Debug.Log ("enter in purchase thank you called.");
			
		}

	} 

	public IEnumerator  LoadScene(float waitTime){

		// Episodes 1 to 3 all start the same scene load; any other value leaves async as it was.
		switch (UserPrefs.currentEpisode)
		{
		case 1:
			async = Application.LoadLevelAsync("Dragon Sim Life Env2");
			break;
		case 2:
			async = Application.LoadLevelAsync("Dragon Sim Life Env2");
			break;
		case 3:
			async = Application.LoadLevelAsync("Dragon Sim Life Env2");
			break;

		}
		yield return async;
	
	}

	public void BackButtonHandling(){
		// An open thank-you popup takes priority over every state and is the only thing closed by
		// this press.
		GameObject popUpView = GameObject.FindWithTag ("LevelThankyou");
		if (popUpView != null) {
			Destroy (popUpView);
			return;
		} 

		switch (GameManager.Instance.GetCurrentGameState ()) {
		
		case GameManager.GameState.LEVELSETTINGS:
			popUpView = GameObject.FindWithTag ("LevelSettings");
			if (popUpView != null) {
				Destroy (popUpView);
				// The popup is closed and the previous state restored only if the popup is
				// actually found.
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			}
			break;
		case GameManager.GameState.OUTOFCOINS:
			popUpView = GameObject.FindWithTag ("LevelOutOfCoins");
			if (popUpView != null) {
				Destroy (popUpView);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			} 
			break;
		case GameManager.GameState.PLAYERSELECTIONMENU:
			GameObject InappObj = GameObject.FindWithTag ("InAppMessage");
			GameObject lvlObj = GameObject.FindWithTag ("LevelOutOfCoins");
			GameObject purchaseObj = GameObject.FindWithTag ("PurchaseConfirmation");

			// Only one popup closes per press, in this order: in-app message, out of coins,
			// purchase confirmation. With none open, the menu steps back.
			if (InappObj) {
				Destroy (InappObj);
			} else if (lvlObj) {
				Destroy (lvlObj);
			} else if (purchaseObj) {
				Destroy (purchaseObj);
			} else {
				MenuManager.Instance.SwitchPreviousMenu ();
			}
			break;
		case GameManager.GameState.EPISODEMENU:
			MenuManager.Instance.SwitchPreviousMenu ();
			break;
		case GameManager.GameState.LEVELSELECTIONMENU:
			MenuManager.Instance.SwitchPreviousMenu ();
			break;
		case GameManager.GameState.MAINMENU:
			GameObject levelObjective = GameObject.FindWithTag ("LevelObjective");
			GameObject adNotAvailable = GameObject.FindWithTag ("AdNotAvailable");
			if (levelObjective) {
				Destroy (levelObjective);
			}
			if (adNotAvailable) {
				Destroy (adNotAvailable);
			}
			MenuManager.Instance.SwitchPreviousMenu ();
			break;
		case GameManager.GameState.MODESELECTIONMENU:
			GameObject tweetMenu = GameObject.FindWithTag ("TweetPopup");
			GameObject adsMenu = GameObject.FindWithTag ("VideoAd");
			GameObject adNotAvailable2 = GameObject.FindWithTag ("AdNotAvailable");

			// At mode selection, back closes the ad-not-available, video ad or tweet popup, in
			// that order, and quits the application only when none is open.
			if (adNotAvailable2) {
				Destroy (adNotAvailable2);
			} else if (adsMenu) {
				Destroy (adsMenu);
			} else if (tweetMenu) {
				Destroy (tweetMenu);
			} else {
				Application.Quit ();
			}
			break;
		case GameManager.GameState.REWARDMENU:
			Destroy (GameObject.FindWithTag ("RewardMenu"));
			Application.Quit ();
			break;
		case GameManager.GameState.STORE:
			Destroy (GameObject.FindWithTag ("StoreMenu"));
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			// After leaving the store, StartMenu rebuilds the menu for the restored state.
			MenuManager.Instance.StartMenu ();
			break;
		case GameManager.GameState.GAMEPLAY:
			// Back does nothing while a level preview runs.
			if (PreviewingLevels.isPreviewRunning)
				return;

			// Gameplay pauses only when no exit dialog or loading screen is present.
			if (!GameObject.FindWithTag ("LevelExit") && GameObject.FindGameObjectWithTag ("Loading") == null) {
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
			}



			break;
		case GameManager.GameState.PAUSEMENU:
			GameObject obj = GameObject.FindWithTag ("LevelExit");
			if(obj)
			{
				// On the pause menu, back acts like the exit dialog's close button.
				obj.GetComponent<LevelExitListener> ().BtnOnClose ();
			}
			break;
		case GameManager.GameState.THANKYOU:
			Destroy (GameObject.FindWithTag ("LevelThankyou"));
			GameManager.Instance.ChangeState (GameManager.Instance.GetPreviousGameState ());
			break;
		case GameManager.GameState.EPISODEUNLOCK:
			Destroy (GameObject.FindWithTag ("LevelUnlockEpisode"));
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			break;
		case GameManager.GameState.RATEUS:
			// Rate-us confirmation appears only if the user has not rated yet.
			if(!UserPrefs.isRatesUS)
			    Instantiate (Resources.Load ("uGUIMenus/RateUsConfirmation"));
			break;
		case GameManager.GameState.LOCKEDLEVELUNLOCK:
			Destroy (GameObject.FindWithTag ("LockedLevelSkip"));
			Destroy (GameObject.FindWithTag ("OutOfCoinsMenu"));
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			break;
		default:
			break;
		}
	}
}
