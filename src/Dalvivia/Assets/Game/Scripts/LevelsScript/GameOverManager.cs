/*
 * Ends a level only once. Awake clears the shared Variables flags for the new level. Whichever of
 * LevelComplete or LevelFail runs first sets isGameOver, so any later call does nothing.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    private bool isGameOver;

    void Awake()
    {
        Variables.isLevelComplete = false;
        Variables.isLevelFail = false;
        Variables.isLevelSuccessfull = false;
        Variables.isPaused = false;
        Variables.isFreeModeQuit = false;
        Variables.isNear = false;
    }

    public void LevelComplete()
    {
        if (isGameOver)
            return;
        isGameOver = true;
        // Only completion sets a Variables flag; a fail only changes the state.
        Variables.isLevelComplete = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
    }

    public void LevelFail()
    {
        if (isGameOver)
            return;
        isGameOver = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELFAIL);
    }
}
