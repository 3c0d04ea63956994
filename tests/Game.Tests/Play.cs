using UnityEngine;
using Xunit;

// A gameplay level started as the menus start it (Play on the player selection menu): the menu scene first (its manager is kept),
// then what the level and mode menus set, then the gameplay scene; Skip ends the preview.
static class Play
{
	// level: 1..18 as the level menu numbers them (ignored in survival); ends in gameplay, controls on.
	public static void Start (int level, bool survival = false)
	{
		Preview (level, survival);
		Skip ();
	}

	// Ends while the camera previews the level's target.
	public static void Preview (int level, bool survival = false)
	{
		Host.LoadScene (0);
		Host.Frame ();
		Variables.currentModeType = survival ? Variables.ModeType.FREEMODE : Variables.ModeType.CAREERMODE;
		UserPrefs.currentEpisode = 1;
		if (!survival) {
			// currentLevel is zero-based. It is set before setMissionType, as the level menu sets
			// it.
			UserPrefs.currentLevel = level - 1;
			LevelSelectionMenuListener.setMissionType ();
		}
		// The gameplay scene loads after the menu scene, so the menu's manager carries into it.
		Host.LoadScene (1);
		Host.Wait (1f);
	}

	// Skip, then the time the controls take to come on.
	public static void Skip ()
	{
		// Host.Click returns false when no SkipButton could be clicked.
		Assert.True (Host.Click ("SkipButton"), "no SkipButton");
		Host.Wait (1.5f);
	}

	// The dragon and its controller.
	public static DragonController Dragon => GameObject.FindWithTag ("Player").GetComponent<DragonController> ();
}
