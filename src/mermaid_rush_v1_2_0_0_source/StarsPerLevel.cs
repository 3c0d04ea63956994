/*
 * Times the level while GameStarted is set. ShowStars stops the clock, grades the time into stars,
 * keeps a better career-mode result in UserPrefs, and fills the LevelCompleteListener's stars and
 * time text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsPerLevel : MonoBehaviour {

	// a level finished within these seconds earns three or two stars, later one
	public float threeStarsTime = 60f;
	public float twoStarsTime = 120f;

	[HideInInspector]
	public bool GameStarted;
	private float levelTime;

	void Update () {
		if (GameStarted)
			levelTime += Time.deltaTime;
	}

	public void ShowStars () {
		GameStarted = false;
		// With the defaults, 60 s exactly gives 3 stars, 61 s gives 2, and 121 s gives 1.
		int stars = levelTime <= threeStarsTime ? 3 : (levelTime <= twoStarsTime ? 2 : 1);
		if (Variables.currentModeType == Variables.ModeType.CAREERMODE && stars > UserPrefs.LevelsStars [UserPrefs.currentLevel]) {
			UserPrefs.LevelsStars [UserPrefs.currentLevel] = stars;
			UserPrefs.LevelsPrefsSave ();
		}
		LevelCompleteListener menu = FindObjectOfType<LevelCompleteListener> ();
		menu.LeftStar.fillAmount = 1f;
		menu.MiddleStar.fillAmount = stars > 1 ? 1f : 0f;
		menu.RightStar.fillAmount = stars > 2 ? 1f : 0f;
		// The whole seconds are shown as mm:ss, so 75.8 s shows as 01:15.
		if (menu.TimeText != null)
			menu.TimeText.text = ((int)levelTime / 60).ToString ("00") + ":" + ((int)levelTime % 60).ToString ("00");
	}
}
