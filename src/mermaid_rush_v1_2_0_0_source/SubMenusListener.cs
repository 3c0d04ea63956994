using UnityEngine;

// Buttons of the popups that have no listener of their own, by button name.
public class SubMenusListener {

	// States of whole menus: a popup shown over one of them (thank-you, tweet...) leaves the state as it is.
	static readonly GameManager.GameState[] menuStates = {
		GameManager.GameState.MODESELECTIONMENU, GameManager.GameState.MAINMENU, GameManager.GameState.PLAYERSELECTIONMENU,
		GameManager.GameState.STORE, GameManager.GameState.GAMEPLAY, GameManager.GameState.PAUSEMENU,
		GameManager.GameState.LEVELCOMPLETE, GameManager.GameState.LEVELFAIL
	};

	public void myOnClick (GameObject obj)
	{
		GameManager manager = SingeltonBase<GameManager>.Instance;
		SoundManager sound = SingeltonBase<SoundManager>.Instance;
		switch (obj.name) {
		case "btn_Close":
			Object.Destroy (obj.transform.root.gameObject);
			if (System.Array.IndexOf (menuStates, manager.GetCurrentGameState ()) < 0)
				manager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, manager.GetPreviousGameState ());
			else
				manager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			break;
		case "btn_Sound":
			UserPrefs.isSound = !UserPrefs.isSound;
			UserPrefs.Save ();
			if (UserPrefs.isSound) sound.UnMuteSound (); else sound.MuteSound ();
			manager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			break;
		case "btn_Music":
			UserPrefs.isMusic = !UserPrefs.isMusic;
			UserPrefs.Save ();
			if (UserPrefs.isMusic) sound.UnMuteMusic (); else sound.MuteMusic ();
			manager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			break;
		}
	}
}
