/*
 * Holds progress and settings in static fields. Load fills them from PlayerPrefs the first time
 * the class is touched, and Save writes them back. Int arrays are stored as comma-joined strings,
 * bool arrays as lists of 1 and 0, and single bools as 1 or 0 ints. The stars have their own keys
 * and their own save, which also flushes PlayerPrefs. The fields from isAmazonBuild on are never
 * loaded or saved, so each run starts with their initial values.
 */
using UnityEngine;
using System;

// The player's progress and settings, kept in PlayerPrefs.
public static class UserPrefs
{
	public static int totalCoins;
	public static int totalGems;
	public static int currentEpisode;
	public static int currentLevel;
	public static int lastPlayedLevel;
	public static int lastUnlockedLevel;
	public static int[] unlockLevelsArrays;	// levels unlocked per episode
	public static bool[] episodeUnlockArray;
	/// <summary>
	/// LevelsPrefsLoad and LevelsPrefsSave loop over this length, so resizing it changes which
	/// LevelNStars keys are read and written.
	/// </summary>
	public static int[] LevelsStars = new int[18];
	public static int playerID;
	public static bool[] playerUnlockArray;
	/// <summary>
	/// SmoothFollow.SetCameraAngle reads this as a preset from 1 to 8 and clamps any other value.
	/// </summary>
	public static int currentCameraControl;
	public static bool isSound;
	public static bool isMusic;
	public static bool isFreeModeAllowedToPlay;
	public static bool isIgnoreAds;
	public static bool isRatesUS;
	public static bool isFbFan;
	public static bool isTwitterAnnouncer;
	public static bool gemAwardedOnTwitterShare;

	public static bool isAmazonBuild = false;
	public static bool canRecord = false;
	public static float accelerometerFactor = 1f;
	public static int currentStoreMenuScreen;
	public static int currentChallenge1, currentChallenge2, currentChallenge3, currentChallenge4, currentChallenge5, currentChallenge6;

	// Each player's abilities: jump 1..10, speed 1..10, stamina > 0.
	public static int Item1Jump = 5, Item2Jump = 6, Item3Jump = 7, Item4Jump = 8, Item5Jump = 9;
	public static int Item1Speed = 6, Item2Speed = 7, Item3Speed = 8, Item4Speed = 9, Item5Speed = 10;
	public static int Item1Stamina = 5, Item2Stamina = 6, Item3Stamina = 7, Item4Stamina = 8, Item5Stamina = 9;

	/// <summary>
	/// The static field initializers run before this body, so LevelsStars is already allocated when
	/// Load fills it.
	/// </summary>
	static UserPrefs ()
	{
		Load ();
	}

	// A new player: episode 1 of 3 with its level 1 unlocked, player 0 unlocked, sound and music on.
	public static void Load ()
	{
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);
		totalGems = PlayerPrefs.GetInt ("totalGems", 0);
		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 0);
		lastPlayedLevel = PlayerPrefs.GetInt ("lastPlayedLevel", 0);
		lastUnlockedLevel = PlayerPrefs.GetInt ("lastUnlockedLevel", 1);
		// The default "1,0,0" parses to {1, 0, 0}; a saved string with more or fewer entries gives
		// an array of that size.
		unlockLevelsArrays = Ints ("unlockLevelsArrays", "1,0,0");
		// Only a stored 1 counts as unlocked.
		episodeUnlockArray = Array.ConvertAll (Ints ("episodeUnlockArray", "1,0,0"), i => i == 1);
		playerID = PlayerPrefs.GetInt ("playerID", 0);
		playerUnlockArray = Array.ConvertAll (Ints ("playerUnlockArray", "1,0,0,0,0"), i => i == 1);
		currentCameraControl = PlayerPrefs.GetInt ("currentCameraControl", 1);
		isSound = Bool ("isSound", true);
		isMusic = Bool ("isMusic", true);
		isFreeModeAllowedToPlay = Bool ("isFreeModeAllowedToPlay", false);
		isIgnoreAds = Bool ("isIgnoreAds", false);
		isRatesUS = Bool ("isRatesUS", false);
		isFbFan = Bool ("isFbFan", false);
		isTwitterAnnouncer = Bool ("isTwitterAnnouncer", false);
		gemAwardedOnTwitterShare = Bool ("gemAwardedOnTwitterShare", false);
		LevelsPrefsLoad ();
	}

	public static void Save ()
	{
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		PlayerPrefs.SetInt ("totalGems", totalGems);
		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("currentLevel", currentLevel);
		PlayerPrefs.SetInt ("lastPlayedLevel", lastPlayedLevel);
		PlayerPrefs.SetInt ("lastUnlockedLevel", lastUnlockedLevel);
		// string.Join writes {1, 2, 0} as "1,2,0", the form that Ints parses back.
		PlayerPrefs.SetString ("unlockLevelsArrays", string.Join (",", unlockLevelsArrays));
		PlayerPrefs.SetString ("episodeUnlockArray", string.Join (",", Array.ConvertAll (episodeUnlockArray, b => b ? 1 : 0)));
		PlayerPrefs.SetInt ("playerID", playerID);
		PlayerPrefs.SetString ("playerUnlockArray", string.Join (",", Array.ConvertAll (playerUnlockArray, b => b ? 1 : 0)));
		PlayerPrefs.SetInt ("currentCameraControl", currentCameraControl);
		SetBool ("isSound", isSound);
		SetBool ("isMusic", isMusic);
		SetBool ("isFreeModeAllowedToPlay", isFreeModeAllowedToPlay);
		SetBool ("isIgnoreAds", isIgnoreAds);
		SetBool ("isRatesUS", isRatesUS);
		SetBool ("isFbFan", isFbFan);
		SetBool ("isTwitterAnnouncer", isTwitterAnnouncer);
		SetBool ("gemAwardedOnTwitterShare", gemAwardedOnTwitterShare);
		LevelsPrefsSave ();
	}

	// Stars of each level (0..3) under the keys Level1Stars..Level18Stars.
	public static void LevelsPrefsLoad ()
	{
		// A missing key reads as 0 stars.
		for (int i = 0; i < LevelsStars.Length; i++)
			LevelsStars [i] = PlayerPrefs.GetInt ("Level" + (i + 1) + "Stars", 0);
	}

	public static void LevelsPrefsSave ()
	{
		for (int i = 0; i < LevelsStars.Length; i++)
			PlayerPrefs.SetInt ("Level" + (i + 1) + "Stars", LevelsStars [i]);
		// PlayerPrefs.Save flushes every pending key, so this also stores the values Save set
		// before calling here.
		PlayerPrefs.Save ();
	}

	static int[] Ints (string key, string newPlayer)
	{
		// An empty or non-numeric part makes int.Parse throw a FormatException during Load.
		return Array.ConvertAll (PlayerPrefs.GetString (key, newPlayer).Split (','), int.Parse);
	}

	static bool Bool (string key, bool newPlayer)
	{
		// Only exactly 1 is true; any other stored number reads as false.
		return PlayerPrefs.GetInt (key, newPlayer ? 1 : 0) == 1;
	}

	static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}
}
