/*
 * Keeps the current and previous GameState and turns each call into a side effect. A new state
 * first moves the old one into previous, then asks SubMenuManager to switch menus. A SoundState
 * goes to SoundManager to be played, and the two-argument overload plays the sound before it
 * changes the state. Coins are taken from UserPrefs and saved at once, and a purchase goes to
 * StoreManager with a callback that reports the result to MenuManager.
 */
using UnityEngine;

// Keeps the game's state (menus and popups) and plays its sounds.
public class GameManager : SingeltonBase<GameManager> {

	public enum GameState {
		MODESELECTIONMENU, MAINMENU, PLAYERSELECTIONMENU, LOADING, LEVELSELECTIONMENU, VEHICLESELECTIONMENU, EPISODEMENU,
		EVOLVEMENU, FAMILYMENU, STORE, GAMEPLAY, PAUSEMENU, PAUSED, LEVELCOMPLETE, LEVELFAIL, CRASHED, TIMEOVER, LEVELSKIP,
		OUTOFCOINS, LEVELSETTINGS, RATEUS, REWARDMENU, THANKYOU, EPISODEUNLOCK, UNLOCKALLLEVELS, LOCKEDLEVELUNLOCK,
		TUTORIAL, ATTACKINSTRUCTIONS, BUYMOREHINTS
	}

	public enum SoundState {
		NONE, MENUSOUND, BUTTONCLICKSOUND, UPGRADESOUND, FIREBALLSOUND, EXPLOSIONSOUND, HITSOUND, WATERSPLASHSOUND,
		PLAYERATTACKSOUND, PLAYERDEATHSOUND, NEIGHSOUND, BEAGLESOUND, THREE, TWO, ONE, GOSOUND, DOOROPENING, AUDIENCECHEER
	}

	/// <summary>
	/// Both fields start as MODESELECTIONMENU, the enum's first value, until the first ChangeState.
	/// </summary>
	GameState currentState;
	GameState previousState;

	public void ChangeState (GameState state)
	{
		previousState = currentState;
		currentState = state;
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu (state);
	}

	public void ChangeState (SoundState sound)
	{
		SingeltonBase<SoundManager>.Instance.PlaySound (sound);
	}

	public void ChangeState (SoundState sound, GameState state)
	{
		ChangeState (sound);
		ChangeState (state);
	}

	public GameState GetCurrentGameState ()
	{
		return currentState;
	}

	public GameState GetPreviousGameState ()
	{
		return previousState;
	}

	public void SubtractCoins (int coins)
	{
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save ();
	}

	public void PurchasePackage (string productId)
	{
		SingletonForScripts<StoreManager>.Instance.Purchase (productId, (id, paid) => SingeltonBase<MenuManager>.Instance.PurchaseProductResult (id, paid));
	}
}
