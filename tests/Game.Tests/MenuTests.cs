/*
 * Loads the menu scene and drives its menus as a player would, through button clicks and the
 * Escape key. It then checks which root canvases are on screen, the labels they show, the saved
 * player data and the lines the host logs. Each test first seeds saved progress with Saved, then
 * calls Start or Career, then clicks through. Menus, Find and Get read the resulting scene only by
 * object name, so a renamed prefab, button or label breaks these lookups. Each test ends with
 * NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The menus from the menu scene as the example builds it, driven by buttons and keys as a player would.
public class MenuTests : World
{
	// The menus and popups on screen: each root canvas's prefab name, in order.
	static string Menus () => string.Join (" ", Object.FindObjectsOfType<Canvas> ().Where (c => c.transform.parent == null)
		.Select (c => c.name.Replace ("(Clone)", "")).OrderBy (n => n, System.StringComparer.Ordinal));

	// An active object by name, or by "name/child" under it.
	static GameObject Find (string path)
	{
		// Only one separator is handled: for "a/b/c" the lookup is for child "b" directly under
		// "a", and the rest is ignored.
		string[] p = path.Split ('/');
		GameObject g = GameObject.Find (p [0]);
		// GameObject.Find only sees active roots, but Transform.Find also returns inactive
		// children, hence the activeInHierarchy check below. A missing root or child yields null.
		Transform t = g && p.Length > 1 ? g.transform.Find (p [1]) : g ? g.transform : null;
		return t && t.gameObject.activeInHierarchy ? t.gameObject : null;
	}

	/// <summary>
	/// Find returns a plain null when the object is missing or inactive, so this throws, and an
	/// assertion that reads through Get also asserts that the object is shown.
	/// </summary>
	static T Get<T> (string path) where T : Component => Find (path).GetComponent<T> ();

	static void Escape ()
	{
		Input.SetKeyDown (KeyCode.Escape);
		// The simulated 1.2 seconds give whatever the key starts time to finish before the caller
		// asserts.
		Host.Wait (1.2f);
	}

	// A player who reached a level, with coins and stars, saved as the game saves it.
	static void Saved (int unlocked, int coins = 0, int level = 0, params int[] stars)
	{
		// Only the first entry is set. After an unlock it is saved as the first number of "3,0,0",
		// so it holds the unlocked count of the first group of levels.
		UserPrefs.unlockLevelsArrays [0] = unlocked;
		UserPrefs.totalCoins = coins;
		// Zero-based: level 7 is button 8, where the career test expects Glow.
		UserPrefs.currentLevel = level;
		// Stars fill LevelsStars from index 0 in level order. An array longer than LevelsStars
		// throws.
		stars.CopyTo (UserPrefs.LevelsStars, 0);
		// Writing to PlayerPrefs here lets the scene loaded afterwards read these values.
		UserPrefs.Save ();
	}

	static void Start ()
	{
		// Scene index 0 is the menu scene, whose name the out-of-coins test checks as "MenuScene";
		// the frame lets the new objects initialise before any check.
		Host.LoadScene (0);
		Host.Frame ();
	}

	static void Career ()
	{
		Start ();
		// From the mode selection menu this leads to the level grid, named MainMenu.
		Click ("btn_Career");
	}

	[Fact]
	public void Start_OneModeMenuWithSavedCoinsLockedSurvivalMusicAndAnimations ()
	{
		Saved (unlocked: 1, coins: 750);
		Start ();
		Assert.Equal ("ModeSelectionMenu", Menus ());
		Assert.Equal ("750", Get<Text> ("lbl_Coins").text);
		Assert.True (Find ("btn_Survival/Lock").GetComponent<Image> ().enabled);
		Assert.Contains ("sound: MENUSOUND", Host.Log);
		Assert.True (SoundManager.Instance.musicSource.isPlaying);
		Assert.Equal ("shake", Get<iTween> ("Logo").type);
		Assert.Equal ("move", Get<iTween> ("BottomBar").type);
		// After two simulated seconds the splash is gone and the logo's tween component has
		// removed itself.
		Host.Wait (2);
		Assert.Null (GameObject.Find ("Splash"));
		Assert.Null (GameObject.Find ("Logo").GetComponent<iTween> ());
		NoErrors ();
	}

	[Fact]
	public void Career_MainMenuShowsSavedStarsLocksGlowCoinsAndPagesTheGrid ()
	{
		Saved (unlocked: 8, coins: 1200, level: 7, stars: new[] { 3, 1, 2 });
		Career ();
		Assert.Equal ("MainMenu", Menus ());
		// Stars are drawn as a fill fraction: 3 stars fill 1, 1 star 0.354, 2 stars 0.649 and none
		// 0.
		float[] fills = Enumerable.Range (1, 4).Select (i => Find ("btn_Level" + i + "/Star").GetComponent<Image> ().fillAmount).ToArray ();
		Assert.Equal (new[] { 1f, 0.354f, 0.649f, 0f }, fills);
		// With 8 levels unlocked, buttons 1 to 9 are clickable, since the next locked level can be
		// clicked to buy it, while lock icons show only from level 9 on.
		for (int i = 1; i <= 18; i++) {
			Assert.Equal (i <= 9, Get<Button> ("btn_Level" + i).interactable);
			Assert.Equal (i > 8, Find ("btn_Level" + i + "/Lock") != null);
		}
		Assert.Equal (GameObject.Find ("btn_Level8").transform.position, GameObject.Find ("Glow").transform.position);
		Assert.Equal ("1200", Get<Text> ("lbl_Coins").text);
		Assert.False (Find ("btn_FreeMode/Lock").GetComponent<Image> ().enabled);

		// Each page moves the grid 1280 units left: two Next clicks give x - 2560, one Previous
		// returns to x - 1280. No Previous button exists on the first page.
		var grid = Get<RectTransform> ("LevelContainer");
		float x = grid.anchoredPosition.x;
		Assert.Null (GameObject.Find ("btn_Previous"));
		Click ("btn_Next");
		Click ("btn_Next");
		Assert.Equal (x - 2560, grid.anchoredPosition.x);
		Click ("btn_Previous");
		Assert.Equal (x - 1280, grid.anchoredPosition.x);
		// Reloading the current menu replaces it.
		MenuManager.Instance.ReloadCurrentMenu ();
		// One frame lets the replacement appear; a single MainMenu name shows that the old one is
		// gone.
		Host.Frame ();
		Assert.Equal ("MainMenu", Menus ());
		NoErrors ();
	}

	[Fact]
	public void ChooseLevel_ObjectivePopupCancelOrBeginToPlayerSelection ()
	{
		Saved (unlocked: 5);
		Career ();
		Click ("btn_Level2");
		Assert.Equal ("LevelObjective MainMenu", Menus ());
		// Level 2's objective line is read from Hurdles_per_Level at zero-based index 1.
		Assert.Equal (Constants.Hurdles_per_Level [1], Get<Text> ("MissionText").text);
		Assert.Equal ("Tutorial Level", Get<Text> ("MissionText2").text);
		Click ("btn_Cancel");
		Assert.Equal ("MainMenu", Menus ());

		Click ("btn_Level5");
		Assert.Equal ("Kill 4 Monsters", Get<Text> ("MissionText").text);
		Assert.Equal ("Kill Fast To Earn 3 Stars", Get<Text> ("MissionText2").text);
		Click ("btn_Begin");
		Assert.Equal ("PlayerSelectionMenu", Menus ());
		// Zero-based again: button 5 stores 4.
		Assert.Equal (4, UserPrefs.lastPlayedLevel);
		NoErrors ();
	}

	[Fact]
	public void PlayerSelection_ShowsStatsAndLock_BackReturns_PlayLoadsTheChosenLevel ()
	{
		Saved (unlocked: 3);
		Career ();
		Click ("btn_Level3");
		Click ("btn_Begin");
		Assert.All (Enumerable.Range (1, 10), i => Assert.Equal ("disable", Get<Image> ("WolfAttackbar_" + i).sprite.name));
		Assert.All (Enumerable.Range (1, 10), i => Assert.Equal ("disable", Get<Image> ("WolfHealthbar_" + i).sprite.name));
		// Transparent lock overlay: the shown player is not locked.
		Assert.Equal (0, GameObject.FindWithTag ("lock_SelectionMenu").GetComponent<CanvasGroup> ().alpha);
		Click ("btn_Back");
		Assert.Equal ("MainMenu", Menus ());

		Click ("btn_Level3");
		Click ("btn_Begin");
		// Host.Click returns false when it could not click the named button, as the "no
		// SkipButton" message in Play.Skip shows.
		Assert.True (Host.Click ("btn_Play"));
		Assert.Equal ("Loading PlayerSelectionMenu", Menus ());
		// After one second the gameplay scene is loaded, currentLevel holds button 3 as 2, and the
		// Level3 prefab is instantiated.
		Host.Wait (1);
		Assert.Equal ("Dragon Sim Life Env2", Application.loadedLevelName);
		Assert.Equal (2, UserPrefs.currentLevel);
		Assert.NotNull (GameObject.Find ("Level3(Clone)"));
		NoErrors ();
	}

	[Fact]
	public void Survival_LockedAsksForVideo_CancelCloses_WatchingUnlocksAndMovesOn ()
	{
		Start ();
		Click ("btn_Survival");
		Assert.Equal ("ModeSelectionMenu VideoAdConfirmation", Menus ());
		Click ("btn_Cancel");
		Assert.Equal ("ModeSelectionMenu", Menus ());

		Click ("btn_Survival");
		Click ("btn_Video");
		// The ad is logged as watched within the click, so its reward has already run when the
		// menu is checked.
		Assert.Contains ("ad: rewarded video rewardedVideoZone watched", Host.Log);
		Assert.Equal ("PlayerSelectionMenu", Menus ());
		// Survival runs as FREEMODE.
		Assert.Equal (Variables.ModeType.FREEMODE, Variables.currentModeType);
		Assert.Equal (GameManager.GameState.PLAYERSELECTIONMENU, GameManager.Instance.GetCurrentGameState ());
		Click ("btn_Back");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		Assert.False (Find ("btn_Survival/Lock").GetComponent<Image> ().enabled);
		// Career after survival: the levels are left as career menus (no main menu left behind).
		Click ("btn_Career");
		Click ("btn_Home");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		NoErrors ();
	}

	[Fact]
	public void FreeCoins_RewardedVideoAdds200SavedAndShown ()
	{
		// 50 saved coins plus the 200 reward give 250, both on the label and in PlayerPrefs.
		Saved (unlocked: 1, coins: 50);
		Career ();
		Click ("btn_FreeCoins");
		Assert.Contains ("ad: rewarded video rewardedVideoZone watched", Host.Log);
		Assert.Equal ("250", Get<Text> ("lbl_Coins").text);
		Assert.Equal (250, PlayerPrefs.GetInt ("totalCoins"));
		NoErrors ();
	}

	[Fact]
	public void Store_ShowsCoinsAndGems_BackReturnsWhereItCameFrom ()
	{
		Saved (unlocked: 1, coins: 300);
		Career ();
		Click ("btn_Level1");
		Click ("btn_Begin");
		Click ("btn_Store");
		Assert.Equal ("StoreMenu", Menus ());
		Assert.Equal ("300", Get<Text> ("lbl_CoinsStoreMenu").text);
		Assert.Equal ("0", Get<Text> ("lbl_GemsStoreMenu").text);
		// Back returns to the menu the store was opened from, and the game state follows it.
		Click ("btn_Back");
		Assert.Equal ("PlayerSelectionMenu", Menus ());
		Assert.Equal (GameManager.GameState.PLAYERSELECTIONMENU, GameManager.Instance.GetCurrentGameState ());
		NoErrors ();
	}

	[Fact]
	public void SettingsTogglesSaved_SocialLinksOpen_TwitterLogsInThenTweets ()
	{
		Start ();
		Click ("btn_Settings");
		Assert.Equal ("LevelSettings ModeSelectionMenu", Menus ());
		Click ("btn_Sound");
		Click ("btn_Music");
		Assert.False (UserPrefs.isSound);
		Assert.False (UserPrefs.isMusic);
		// The toggles are saved at once as 0 in PlayerPrefs, not only in memory.
		Assert.Equal (0, PlayerPrefs.GetInt ("isSound"));
		Assert.True (SoundManager.Instance.musicSource.mute);
		Click ("btn_Close");
		Assert.Equal ("ModeSelectionMenu", Menus ());

		Click ("btn_Facebook");
		Click ("btn_MoreGames");
		Assert.Contains ("open url: http://www.facebook.com/100000000000001", Host.Log);
		Assert.Contains ("open url: https://play.google.com/store/apps/developer?id=Brilaro,+Inc.+(Ticker:+EXMP)", Host.Log);
		// The first Twitter click only logs in; a second one opens TweetPopup.
		Click ("btn_Twitter");
		Assert.Contains ("twitter: logged in", Host.Log);
		Assert.False (Shown ("TweetPopup"));
		Click ("btn_Twitter");
		Assert.Equal ("ModeSelectionMenu TweetPopup", Menus ());

		// A static switch read at click time. The finally resets it so later tests in the same
		// process start from the default.
		UserPrefs.isAmazonBuild = true;
		try {
			Click ("btn_Close");
			Click ("btn_Career");
			Click ("btn_Twitter");
			Click ("btn_MoreGames");
			Assert.Contains ("open url: http://www.twitter.com/Brilaro", Host.Log);
			Assert.Contains ("open url: amzn://apps/android?s=com.brilaro", Host.Log);
		} finally {
			UserPrefs.isAmazonBuild = false;
		}
		NoErrors ();
	}

	[Fact]
	public void Escape_ClosesTheTopPopupOrGoesBack_QuitsFromModeSelection ()
	{
		Saved (unlocked: 1);
		Career ();
		Click ("btn_Level1");
		Click ("btn_Begin");
		// From player selection, Escape goes back to the level grid.
		Escape ();
		Assert.Equal ("MainMenu", Menus ());
		// Each button opens something from the grid, and Escape comes back to the grid in the
		// MAINMENU state.
		foreach (string popup in new[] { "btn_CoinStore", "btn_Level2", "btn_Settings" }) {
			Click (popup);
			Escape ();
			Assert.Equal ("MainMenu", Menus ());
			Assert.Equal (GameManager.GameState.MAINMENU, GameManager.Instance.GetCurrentGameState ());
		}
		Click ("btn_Level1");
		Escape ();
		Assert.Equal ("ModeSelectionMenu", Menus ());
		Click ("btn_Survival");
		Escape ();
		Assert.Equal ("ModeSelectionMenu", Menus ());
		Assert.False (Host.QuitRequested);
		// On the mode menu with nothing over it, a second Escape asks to quit.
		Escape ();
		Assert.True (Host.QuitRequested);
		NoErrors ();
	}

	[Fact]
	public void Billing_AnswersUnpaidSoNothingChanges_PaidOnlyByTheTestsOwnCall ()
	{
		Saved (unlocked: 1, coins: 100);
		Career ();
		Click ("btn_Level1");
		Click ("btn_Begin");
		Click ("btn_Store");
		Click ("btn_Package3");
		// By default billing answers unpaid, so coins stay at 100 and the store remains open.
		Assert.Contains ("billing: purchase com.brilaro.mermaid.coins6500 unpaid", Host.Log);
		Assert.Equal (100, UserPrefs.totalCoins);
		Assert.Equal ("100", Get<Text> ("lbl_CoinsStoreMenu").text);
		Assert.Equal ("StoreMenu", Menus ());

		// From here on purchases succeed: package 5 adds 7500 coins (100 + 7500 = 7600) and 45
		// gems, saved and shown, with LevelThankyou over the store.
		Billing.BillingService.answersPaid = true;
		Click ("btn_Package5");
		Assert.Equal ("7600", Get<Text> ("lbl_CoinsStoreMenu").text);
		Assert.Equal ("45", Get<Text> ("lbl_GemsStoreMenu").text);
		Assert.Equal (7600, PlayerPrefs.GetInt ("totalCoins"));
		Assert.Equal ("LevelThankyou StoreMenu", Menus ());
		Click ("btn_Close");
		Assert.Equal ("StoreMenu", Menus ());
		NoErrors ();
	}

	// The next locked level: 500 coins unlock it; short of coins, the out-of-coins menu (Buy asks billing, unpaid; Cancel; Escape).
	[Fact]
	public void LockedLevel_UnlocksFor500Coins_ShortOfCoinsOpensTheOutOfCoinsMenu ()
	{
		Saved (unlocked: 2, coins: 700);
		Career ();
		Click ("btn_Level3");
		// The next locked level opens LockedLevelSkip over the grid.
		Assert.Equal ("LockedLevelSkip MainMenu", Menus ());
		Click ("btn_UnlockLevel");
		Assert.Equal ("MainMenu", Menus ());
		// 700 - 500 = 200 coins. The saved unlock string's first count goes from 2 to 3, and
		// button 4 becomes clickable as the next locked level.
		Assert.Equal ("200", Get<Text> ("lbl_Coins").text);
		Assert.Equal ("3,0,0", PlayerPrefs.GetString ("unlockLevelsArrays"));
		Assert.Null (Find ("btn_Level3/Lock"));
		Assert.True (Get<Button> ("btn_Level4").interactable);

		Click ("btn_Level4");
		Click ("btn_Close");
		Assert.Equal ("MainMenu", Menus ());
		// Buy (unpaid), Cancel and Escape each leave the level menu, with no popup over it and the coins unchanged.
		foreach (string close in new[] { "btn_Buy", "btn_Cancel", "Escape" }) {
			Click ("btn_Level4");
			Click ("btn_UnlockLevel");
			Assert.Equal ("MainMenu OutOfCoinsMenu", Menus ());
			Assert.Equal ("$2.99 ?", Get<Text> ("lbl_Price").text);
			// "Escape" is not a button name, so it is handled as a key press.
			if (close == "Escape") Escape (); else Click (close);
			Assert.Equal ("MainMenu", Menus ());
			Assert.Equal (GameManager.GameState.MAINMENU, GameManager.Instance.GetCurrentGameState ());
			Assert.Equal (200, UserPrefs.totalCoins);
		}
		// Only the Buy pass asks billing, which logs one unpaid purchase.
		Assert.Contains ("billing: purchase com.brilaro.war.dragon.package1 unpaid", Host.Log);
		NoErrors ();
	}

	[Fact]
	public void OutOfCoinsMenu_GetMoreOpensTheStoreInsteadOfTheLevels_HomeReloadsTheMenuScene ()
	{
		Saved (unlocked: 2);
		Career ();
		Click ("btn_Level3");
		Click ("btn_UnlockLevel");
		// No coins are saved here, so unlocking opens the out-of-coins menu. Its GetMore opens the
		// store alone, and Back returns to the grid.
		Click ("btn_GetMore");
		Assert.Equal ("StoreMenu", Menus ());
		Click ("btn_Back");
		Assert.Equal ("MainMenu", Menus ());
		Click ("btn_Level3");
		Click ("btn_UnlockLevel");
		// Home from that menu reloads the menu scene, which shows the grid again; a second Home
		// reaches the modes.
		Click ("btn_Home");
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		Assert.Equal ("MainMenu", Menus ());
		Click ("btn_Home");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		NoErrors ();
	}

	[Fact]
	public void NoMenuLeftBehindOrDoubled_StoreFromTheLevelsAndTheVideoPopup_VideoCancelKeepsTheModeMenu ()
	{
		Saved (unlocked: 1);
		Career ();
		Click ("btn_CoinStore");
		Assert.Equal ("StoreMenu", Menus ());
		Click ("btn_Back");
		Assert.Equal ("MainMenu", Menus ());
		Click ("btn_Home");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		// The video popup over the modes has its own Store button, and Back from that store
		// returns to the modes.
		Click ("btn_Survival");
		Click ("btn_Store");
		Assert.Equal ("StoreMenu", Menus ());
		Click ("btn_Back");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		Click ("btn_Survival");
		Click ("btn_Cancel");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		Escape ();
		Assert.True (Host.QuitRequested);
		NoErrors ();
	}

	[Fact]
	public void NoMenuLeftBehind_SurvivalFromTheLevelsMenu_VideoUnlocksIt_BackGoesToTheModes ()
	{
		Career ();
		// The grid's FreeMode button opens the same video popup; after watching, Back leads to the
		// modes rather than the grid.
		Click ("btn_FreeMode");
		Assert.Equal ("MainMenu VideoAdConfirmation", Menus ());
		Click ("btn_Video");
		Assert.Equal ("PlayerSelectionMenu", Menus ());
		Assert.Equal (Variables.ModeType.FREEMODE, Variables.currentModeType);
		Click ("btn_Back");
		Assert.Equal ("ModeSelectionMenu", Menus ());
		NoErrors ();
	}

	// Coins, unlocked levels and the music setting, changed through the menus, are there after a restart.
	[Fact]
	public void ProgressAndSettings_SurviveARestart ()
	{
		Saved (unlocked: 6, coins: 400);
		Career ();
		// 400 + 200 - 500 for unlocking level 7 leaves 100 coins; the music is then switched off.
		Click ("btn_FreeCoins");
		Click ("btn_Level7");
		Click ("btn_UnlockLevel");
		Click ("btn_Settings");
		Click ("btn_Music");
		Click ("btn_Close");

		// After the reset with prefs, UserPrefs.Load rereads what was saved, so the checks below
		// see only what the menus stored.
		Host.Reset (prefs);
		UserPrefs.Load ();
		Start ();
		Assert.Equal ("100", Get<Text> ("lbl_Coins").text);
		// With music off, the menu sound is not logged.
		Assert.DoesNotContain ("sound: MENUSOUND", Host.Log);
		Assert.True (SoundManager.Instance.musicSource.mute);
		Assert.False (Find ("btn_Survival/Lock").GetComponent<Image> ().enabled);
		Click ("btn_Survival");
		Assert.Equal ("PlayerSelectionMenu", Menus ());
		Assert.Equal (Variables.ModeType.FREEMODE, Variables.currentModeType);
		NoErrors ();
	}
}
