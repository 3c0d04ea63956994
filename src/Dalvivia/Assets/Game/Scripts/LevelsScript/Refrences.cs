using UnityEngine;
using UnityEngine.UI;

public class Refrences : MonoBehaviour
{
    private GameObject player;

    public GameObject Player
    {
        get
        {
            if (player == null)
                player = GameObject.FindWithTag("Player");
            return player;
        }
    }

    /// <summary>
    /// Fades the HUD and the controls to alpha; their buttons work only while shown.
    /// </summary>
    public void ShowHudAndControls(bool show, float alpha)
    {
        FadeInOut fade = GetComponent<FadeInOut>();
        EventHandler hud = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        fade.CrossFade(hud.Text, hud.Images, alpha, 0f);
        ToggleButtons(hud.gameObject, show);

        PreviewingLevels levels = GetComponent<PreviewingLevels>();
        if (levels != null && levels.controlsTexts != null)
        {
            fade.CrossFade(levels.controlsTexts, levels.controlsImages, alpha, 0f);
            ToggleButtons(levels.controlsCanvas, show);
        }
    }

    private void ToggleButtons(GameObject parent, bool show)
    {
        foreach (Button button in parent.GetComponentsInChildren<Button>())
            button.interactable = show;
    }

    /// <summary>
    /// A survival run ends as completed.
    /// </summary>
    public void LevelCompleted()
    {
        GetComponent<GameOverManager>().LevelComplete();
    }

    public void setMissionType()
    {
        LevelSelectionMenuListener.setMissionType();
    }

    /// <summary>
    /// The children of parent, in order.
    /// </summary>
    public Transform[] GetPoints(Transform parent, Transform[] points)
    {
        points = new Transform[parent.childCount];
        for (int i = 0; i < points.Length; i++)
            points[i] = parent.GetChild(i);
        return points;
    }

    /// <summary>
    /// The villagers run from the dragon.
    /// </summary>
    public void HumansRunningMode()
    {
        foreach (MovementAI villager in FindObjectsOfType<MovementAI>())
            villager.runningMode = true;
    }
}
