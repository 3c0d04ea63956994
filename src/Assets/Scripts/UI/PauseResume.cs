/*
 * Two separate steps: restore the time scale, and clear Variables.isPaused.
 */
using UnityEngine;

public class PauseResume : MonoBehaviour
{
    public void UnFreeze()
    {
        Time.timeScale = 1;
    }

    public void resumeGame()
    {
        Variables.isPaused = false;
    }
}
