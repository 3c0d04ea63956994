/*
 * Shows or hides a score event panel by setting its canvas group alpha to 1 or 0; it starts
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreEventManager : SingletonForScripts<ScoreEventManager> {

	private const float eventPanelTime = 4f;
	public CanvasGroup eventCanvasGroup;
	public Text eventText;

	// Use this for initialization
	void Start () {
		hideEventPanel ();
	}



	public void showEventPanel()
	{
		eventCanvasGroup.alpha = 1;
	}

	public void HideScore()
	{
		// The panel stays visible for two seconds before hideEventPanel runs.
		Invoke ("hideEventPanel", 2f);
	}

	public void hideEventPanel()
	{
		eventCanvasGroup.alpha = 0;
	}


}
