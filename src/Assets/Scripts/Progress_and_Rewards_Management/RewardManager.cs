/*
 * Applies level unlocks and coin rewards to UserPrefs, saves them, and then refreshes whichever
 * menu is open, finding it by tag.
 */
using UnityEngine;

public class RewardManager : SingletonForScripts<RewardManager> {	

	public void AdBasedUnlockLevel()
	{
		// currentEpisode counts from 1, so episode 1 uses index 0; raising the count unlocks the
		// next level.
		UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1]++;
		UserPrefs.Save ();
		if (GameObject.FindWithTag ("LockedLevelSkip")) {
			Destroy (GameObject.FindWithTag ("LockedLevelSkip"));
		}
		if (GameObject.FindGameObjectWithTag ("MainMenu")) {
			GameObject.FindGameObjectWithTag ("MainMenu").GetComponent<LevelSelectionMenuListener>().setLevelButtons();
		} else if (GameObject.FindGameObjectWithTag ("LevelFail")) {
			GameObject.FindGameObjectWithTag ("LevelFail").GetComponent<LevelFailListener>().NextLevel();
		}
		
	}

	public void CurrencyBasedUnlockLevel()
	{
		
		// Unlocking costs 500 coins; for example, 650 coins leaves 150 and raises the episode's
		// unlock count by one.
		if (UserPrefs.totalCoins >= 500) {
			GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>().InstantiateEffect();
			GameManager.Instance.SubtractCoins(500);
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1]++;
            GameManager.Instance.ChangeState (GameManager.SoundState.UPGRADESOUND);
			if (GameObject.FindWithTag ("MainMenu"))
				GameManager.Instance.ChangeState (GameManager.Instance.GetPreviousGameState ());
		} else { 
			// When coins are short, the out-of-coins menu opens only if it isn't already shown.
			if (!GameObject.FindGameObjectWithTag ("OutOfCoinsMenu")) {
				Instantiate(Resources.Load("uGUIMenus/OutOfCoinsMenu"));
			}

		}
		UserPrefs.Save ();
		// The locked-level popup is removed whether or not the unlock succeeded.
		if (GameObject.FindWithTag ("LockedLevelSkip")) {
			Destroy (GameObject.FindWithTag ("LockedLevelSkip"));
		}
		if (GameObject.FindWithTag ("MainMenu")) {
			GameObject.FindWithTag ("MainMenu").GetComponent<LevelSelectionMenuListener> ().setLevelButtons ();
		} else if (GameObject.FindWithTag ("LevelFail") && !GameObject.FindWithTag ("OutOfCoinsMenu")) {
			GameObject.FindWithTag ("LevelFail").GetComponent<LevelFailListener> ().NextLevel ();
		}

	}

	public void awardCoins()
	{
       // Adds 200 coins, saves them, and updates the total-coins label if one is on screen.
       UserPrefs.totalCoins += 200;
		UserPrefs.Save ();
		if (GameObject.FindGameObjectWithTag ("TotalCoins")) {
			GameObject.FindGameObjectWithTag ("TotalCoins").GetComponent<UnityEngine.UI.Text> ().text = UserPrefs.totalCoins.ToString ();
		}
	}

	public void unlockFreeMode()
	{
			
		if (GameObject.FindWithTag ("ModeSelectionMenu")) {
			GameObject.FindWithTag ("ModeSelectionMenu").GetComponent<ModeSelectionListener> ().AdBasedUnlockSurvivalMode ();
		}
		// The mode is set before SwitchNextMenu, so the free-mode skip in MenuManager applies.
		Variables.currentModeType = Variables.ModeType.FREEMODE;
		MenuManager.Instance.SwitchNextMenu ();
	}

}
