/*
 * Decides the race result at the finish trigger by counting arrivals in order. Each horse tagged
 * as the player or as an AI horse raises a shared counter, and when the player arrives the
 * counter's value chooses win or loss. Awake caches components found by the "Manager" and "Hud"
 * tags, and these must exist before any trigger fires. On the player's arrival the result is
 * reported, the HUD cross-fades, the player controller is flagged complete and the AI minimap dots
 * are hidden.
 */
using UnityEngine;

public class FinsihLine : MonoBehaviour
{
    /// <summary>
    /// Arrival order so far; a value of 1 on the player's arrival means nobody finished ahead.
    /// </summary>
    private int PositionCount;

    private GameOverManager GameOverObj;
    private Refrences RefObj;
    private Vector3 FinsihLinePosition;

    private FadeInOut fadeInOut;
    private EventHandler handle;
    private LevelsPreview previewObj;

    private void Awake()
    {
        PositionCount = 0;
        GameOverObj = GameObject.FindWithTag("Manager").GetComponent<GameOverManager>();
        RefObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();

        previewObj = GameObject.FindWithTag("Manager").GetComponent<LevelsPreview>();
        fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
        handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    private void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            // Counted before LevelCompletionLogic so the player's own arrival is included; two AI
            // horses ahead give 3, which is a loss.
            PositionCount++;

            LevelCompletionLogic();

            RefObj.Player.GetComponent<PlayerController>().LevelComplete = true;
            DisableAIMapDots();
        }
        if (collide.CompareTag("AIHorses"))
        {
            PositionCount++;
        }
    }

    private void LevelCompletionLogic()
    {
        // If Player won.
        if (PositionCount == 1)
        {
            GameOverObj.LevelComplete();
            WinningEffect();
        }
        // IF player lose the level.
        else if (PositionCount > 1)
        {
            GameOverObj.LevelFail();
        }
        // Runs for both outcomes.
        fadeInOut.CrossFade(handle.Text, handle.Images, 0f, 0.5f);
    }

    private void WinningEffect()
    {
        // Zero-delay Invoke schedules PlayerJump through Unity's Invoke mechanism instead of
        // calling it inline.
        Invoke("PlayerJump", 0f);
        FinsihLinePosition = RefObj.Player.transform.position + (transform.forward * 2f);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.AUDIENCECHEER);
    }

    private void DisableAIMapDots()
    {
        for (int i = 0; i < previewObj.AIPlayerDots.Length; i++)
        {
            previewObj.AIPlayerDots[i].enabled = false;
        }
    }

    private void PlayerJump()
    {
        RefObj.Player.GetComponent<Animator>().SetBool("Jump", true);
    }
}
