/*
 * On start, opens the starting menu and switches to the menu sound state.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour
{
	void Start()
	{
		MenuManager.Instance.StartMenu();

		SoundManager.Instance.setGameLevelSounds(GameManager.SoundState.MENUSOUND);
	}	
}
