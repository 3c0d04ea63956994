using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The end of a level and the HUD around play, from the gameplay scene's start as the menus reach it
// (Play.Start), driven as a player drives it: buttons, taps, the joystick, the Lift axis, the throttle and Escape.
public class GameplayEndTests : World
{
	// A player who has unlocked levels 1..unlocked, saved as the game saves it.
	static void Saved (int unlocked)
	{
		// Only the first of the saved entries is set; the tests read the saved string back as
		// "N,0,0".
		UserPrefs.unlockLevelsArrays [0] = unlocked;
		UserPrefs.Save ();
	}

	// A component of the active object of that name, or of "name/child" under it.
	static T Get<T> (string path) where T : Component
	{
		string[] p = path.Split ('/');
		// GameObject.Find sees only active objects and gives null otherwise, so a hidden menu
		// fails here with a NullReferenceException. Transform.Find looks at direct children only.
		Transform t = GameObject.Find (p [0]).transform;
		return (p.Length > 1 ? t.Find (p [1]) : t).GetComponent<T> ();
	}
	static int Count (string tag) => GameObject.FindGameObjectsWithTag (tag).Length;
	static bool Active (string name) => GameObject.Find (name) != null;

	// Lift down until the dragon has landed.
	static void Land ()
	{
		Input.SetAxis ("Lift", -1);
		Host.Wait (11);
		Input.SetAxis ("Lift", 0);
	}

	// Pushes the joystick forward until the nearest enemies are in reach and start hurting the dragon.
	static void WalkToEnemies ()
	{
		// fillAmount 1 is full health, so the first drop below 1 means an enemy is in reach. The
		// 20 drags are a cap so a miss fails instead of looping.
		for (int i = 0; i < 20 && Health () == 1; i++)
			Host.Drag (150, 100, 150, 250);
		Assert.True (Health () < 1, "no enemy reached");
	}

	// Lift down, then let go: the dragon holds its height low enough to see the targets ahead.
	static void Descend ()
	{
		Input.SetAxis ("Lift", -1);
		Host.Wait (6.5f);
		Input.SetAxis ("Lift", 0);
		Host.Wait (4);
	}

	// Taps the nearest target still alive where the screen shows it; the fire breath throws a fireball there.
	static void TapNearest ()
	{
		// An active TargetIcon marks a target still alive, and the lowest z counts as nearest.
		// First() throws once none are left, so this is only called while the level is unfinished.
		EnemyHealthController target = Object.FindObjectsOfType<EnemyHealthController> ()
			.Where (e => e.transform.Find ("TargetIcon").gameObject.activeSelf).OrderBy (e => e.transform.position.z).First ();
		// Two units up aims at the body rather than the feet. A point off the screen fails the
		// range check instead of tapping somewhere else.
		Vector3 p = Camera.main.WorldToScreenPoint (target.transform.position + Vector3.up * 2);
		Assert.InRange (p.y, 0, UnityEngine.Screen.height);
		Host.Tap (p.x, p.y);
		Host.Wait (1);
	}

	// Taps the targets down, nearest first: while some are left the level goes on, the last kill completes it.
	static void KillAll ()
	{
		// left is the count before any tap. A count below it but above zero proves a kill that did
		// not end the level.
		int taps = 0, left = Variables.currentMissionCount;
		bool someLeft = false;
		while (!Shown ("LevelComplete")) {
			// At most 40 taps, so a target that is never hit fails the test instead of hanging it.
			Assert.True (taps++ < 40, "the level never completed");
			TapNearest ();
			// The complete menu shows in the same step the count reaches zero, never earlier or
			// later.
			Assert.Equal (Variables.currentMissionCount <= 0, Shown ("LevelComplete"));
			if (Variables.currentMissionCount > 0 && Variables.currentMissionCount < left) {
				someLeft = true;
				Assert.Equal ("Kill! " + Variables.currentMissionCount + " left", Get<Text> ("ScoreEventPanel/Text").text);
			}
		}
		Assert.True (someLeft);
		// A single menu: the last kill must not open it twice.
		Assert.Equal (1, Count ("LevelComplete"));
	}

	static float Health () => Get<Image> ("PlayerHealth").fillAmount;

	// Lands, walks to the nearest enemies and stays in their reach until the dragon has died.
	static void DieNearEnemies ()
	{
		Land ();
		WalkToEnemies ();
		for (int i = 0; i < 40 && Health () > 0; i++)
			Host.Wait (1);
		Assert.True (Health () <= 0, "the dragon never died");
	}

	// The dragon dies; the fail menu follows.
	static void Fail ()
	{
		DieNearEnemies ();
		// The fail menu comes after a delay, not at the moment of death.
		Host.Wait (2.5f);
		Assert.Equal (1, Count ("LevelFail"));
	}

	/// <summary>
	/// Instantiate appends "(Clone)" to the level's name.
	/// </summary>
	static string Level () => Object.FindObjectOfType<LevelsDevelopment> ().CurrentLevelData.name.Replace ("(Clone)", "");

	static float[] Stars () => new[] { "LeftStar", "MiddleStar", "RightStar" }.Select (s => Get<Image> (s).fillAmount).ToArray ();

	[Fact]
	public void MissionComplete_LastKillShowsStarsByTimeKeepsTheBestUnlocksFromTheHighestLevelAndGoesOn ()
	{
		Saved (unlocked: 5);
		Play.Start (5);
		Descend ();
		KillAll ();
		// A quick run fills all three stars.
		Assert.Equal (new[] { 1f, 1f, 1f }, Stars ());
		Assert.StartsWith ("00:", Get<Text> ("TimeText").text);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level5Stars"));
		// Completing level 5 as the highest unlocked level unlocks 6.
		Assert.Equal ("6,0,0", PlayerPrefs.GetString ("unlockLevelsArrays"));

		// Retry: the same level again, played slowly this time, from a level below the highest unlocked one.
		Click ("btn_Retry");
		Assert.Equal ("Level5", Level ());
		// Retry reloads to the level preview, which has to be skipped again.
		Play.Skip ();
		Descend ();
		Host.Wait (60);
		KillAll ();
		// After an extra 60 s, the timer reads 01: and the right star stays empty. The saved 3
		// stars below are kept because they are the better result.
		Assert.Equal (new[] { 1f, 1f, 0f }, Stars ());
		Assert.StartsWith ("01:", Get<Text> ("TimeText").text);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level5Stars"));
		// Level 6 is already unlocked, so replaying 5 changes nothing.
		Assert.Equal ("6,0,0", PlayerPrefs.GetString ("unlockLevelsArrays"));

		// Next: the level after it, with its own targets.
		Click ("btn_Next");
		Assert.Equal ("Level6", Level ());
		Assert.Equal (4, Variables.currentMissionCount);
		Assert.False (Shown ("LevelComplete"));
		NoErrors ();
	}

	[Fact]
	public void LastLevel_OnlyItsArchersCount_HidesNextAndUnlocksNoFurther ()
	{
		Saved (unlocked: 18);
		Play.Start (18);
		// Its two villagers die, but no archer: no step of the mission.
		foreach (GameObject villager in GameObject.FindGameObjectsWithTag ("NormalHuman"))
			for (int i = 0; i < 3; i++) villager.GetComponent<EnemyHealthController> ().reduceHealth (Variables.DamageType.FireBall);
		Host.Wait (2.5f);
		Assert.Equal (0, Count ("NormalHuman"));
		// Villagers are not part of this mission, so the count of 8 stays.
		Assert.Equal (8, Variables.currentMissionCount);
		Assert.Equal ("", Get<Text> ("ScoreEventPanel/Text").text);
		Descend ();
		KillAll ();
		Assert.False (Get<Button> ("btn_Next").interactable);
		Assert.False (Get<Image> ("btn_Next").enabled);
		// 18 is the last level, so nothing beyond it unlocks.
		Assert.Equal ("18,0,0", PlayerPrefs.GetString ("unlockLevelsArrays"));
		NoErrors ();
	}

	[Fact]
	public void LevelFail_RetryReloadsSkipGoesOnOrOffersTheLockedLevelUpgradeAndHomeLeave ()
	{
		Saved (unlocked: 6);
		Play.Start (5);
		Fail ();
		Click ("btn_Retry");
		Assert.Equal ("Level5", Level ());
		Assert.False (Shown ("LevelFail"));
		Assert.Equal (4, Variables.currentMissionCount);

		// Skip: level 6 is unlocked, so it starts.
		Play.Skip ();
		Fail ();
		Click ("btn_Skip");
		Assert.Equal ("Level6", Level ());
		// currentLevel is zero-based: Level6 is 5.
		Assert.Equal (5, UserPrefs.currentLevel);

		// Skip again: level 7 is locked, so its popup offers it.
		Play.Skip ();
		Fail ();
		Click ("btn_Skip");
		// Only 6 levels are unlocked, so level 7 is locked.
		Assert.Equal (1, Count ("LockedLevelSkip"));
		Assert.Equal ("Level6", Level ());
		Click ("btn_Close");
		Assert.False (Shown ("LockedLevelSkip"));
		// Short of coins, unlocking it opens the out-of-coins menu and skips no level.
		Click ("btn_Skip");
		Click ("btn_UnlockLevel");
		Assert.True (Shown ("OutOfCoinsMenu") && Shown ("LevelFail"));
		Assert.Equal ("Level6", Level ());
		Assert.Equal (5, UserPrefs.currentLevel);
		Click ("btn_Cancel");
		Click ("btn_Upgrade");
		Assert.Equal (1, Count ("PlayerSelectionMenu"));
		// Scene 0 is the menu scene.
		Assert.Equal (0, Application.loadedLevel);

		Play.Start (5);
		Fail ();
		Click ("btn_Home");
		Assert.Equal (1, Count ("ModeSelectionMenu"));
		Assert.Equal (0, Application.loadedLevel);
		// Leaving from the fail menu must not carry a paused or slowed timeScale into the menus.
		Assert.Equal (1, Time.timeScale);
		NoErrors ();
	}

	[Fact]
	public void DyingAsTheLastTargetsFall_EndsTheLevelOnceAsCompleted ()
	{
		Saved (unlocked: 2);
		Play.Start (2);
		DieNearEnemies ();
		for (int i = 0; i < 3; i++) {
			// The fire button still answers after the dragon's death. Three throws 0.4 s apart
			// land before the fail menu's delay is over.
			Assert.True (Host.Click ("btn_Fire"));
			Host.Wait (0.4f);
		}
		Host.Wait (4);
		Assert.Equal (1, Count ("LevelComplete"));
		Assert.False (Shown ("LevelFail"));
		NoErrors ();
	}

	static void Escape ()
	{
		Input.SetKeyDown (KeyCode.Escape);
		Host.Wait (1.2f);
	}

	[Fact]
	public void Pause_FreezesAndMutesWithTheObjective_ResumeRestartHomeAndSavedToggles ()
	{
		Play.Start (4);
		SoundManager sound = SoundManager.Instance;
		Click ("btn_Pause");
		Assert.Equal (1, Count ("LevelExit"));
		Assert.Equal ("Kill 4 Villagers", Get<Text> ("txt_Objective").text);
		float time = Time.time;
		Vector3 at = Play.Dragon.transform.position;
		// The log is drained here, so the Assert.Empty below sees only what the two toggles
		// logged.
		Host.TakeLog ();
		Host.Wait (2);
		Assert.Equal (0, Time.timeScale);
		// Time.time stays fixed while timeScale is 0.
		Assert.Equal (time, Time.time);
		Assert.Equal (at, Play.Dragon.transform.position);
		Assert.True (sound.effectSource.mute && sound.musicSource.mute);
		Assert.False (Get<Button> ("btn_Fire").interactable);

		// The toggles: off, saved, silent.
		Click ("btnSound");
		Click ("btnMusic");
		Assert.Equal (0, PlayerPrefs.GetInt ("isSound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("isMusic"));
		Assert.Empty (Host.TakeLog ());

		Click ("btn_Resume");
		Assert.False (Shown ("LevelExit"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (Time.time > time);
		Assert.True (Get<Button> ("btn_Fire").interactable);
		// Both toggles were switched off above, so the sound stays muted after resuming.
		Assert.True (sound.effectSource.mute && sound.musicSource.mute);

		// Escape pauses (one menu, whose toggles work) and resumes the same way.
		Escape ();
		Assert.Equal (1, Count ("LevelExit"));
		Assert.Equal (0, Time.timeScale);
		Click ("btnSound");
		// Switching it back on saves 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("isSound"));
		Escape ();
		Assert.False (Shown ("LevelExit"));
		Assert.Equal (1, Time.timeScale);

		// Restart: the level from its preview.
		Escape ();
		Click ("btn_Restart");
		Assert.Equal ("Level4", Level ());
		Assert.False (Shown ("LevelExit"));
		// Restart goes back to the preview, which shows its skip button again.
		Assert.True (Active ("SkipButton"));
		Play.Skip ();
		Click ("btn_Pause");
		Click ("btn_Home");
		Assert.Equal (1, Count ("ModeSelectionMenu"));

		// Survival: Home ends the run as completed, without Next or Retry; its Home leaves.
		Play.Start (1, survival: true);
		Click ("btn_Pause");
		Click ("btn_Home");
		Assert.Equal (1, Count ("LevelComplete"));
		Assert.False (Get<Button> ("btn_Next").interactable || Get<Button> ("btn_Retry").interactable);
		Click ("btn_Home");
		Assert.Equal (1, Count ("ModeSelectionMenu"));
		NoErrors ();
	}

	[Fact]
	public void CameraButton_CyclesTheEightAnglesAroundTheDragon ()
	{
		Play.Start (4);
		Descend ();
		// Where the camera looks from, seen from the dragon: around it and above it.
		System.Func<string> view = () => {
			Transform dragon = Play.Dragon.transform, cam = Camera.main.transform;
			// Rotates the offset into the dragon's heading, so the angle below is relative to the
			// way the dragon faces.
			Vector3 d = Quaternion.Inverse (Quaternion.Euler (0, dragon.eulerAngles.y, 0)) * (cam.position - dragon.position);
			// atan2(x, −z): a camera straight behind gives 0°; one on the dragon's right (x > 0, z
			// = 0) gives 90°.
			return Mathf.Round (Mathf.Atan2 (d.x, -d.z) * Mathf.Rad2Deg) + "° " + Mathf.Round (d.y) + " up";
		};
		var views = new System.Collections.Generic.List<string> { view () };
		var presets = new System.Collections.Generic.List<int> ();
		for (int i = 0; i < 8; i++) {
			Click ("btn_Camera");
			presets.Add (UserPrefs.currentCameraControl);
			views.Add (view ());
		}
		// The presets run 1..8 and wrap, so eight clicks starting from 1 end on 1 again.
		Assert.Equal (new[] { 2, 3, 4, 5, 6, 7, 8, 1 }, presets);
		Assert.Equal (8, views.Take (8).Distinct ().Count ());
		// The ninth view is the first one again, after a full cycle.
		Assert.Equal (views [0], views [8]);
		NoErrors ();
	}

	[Fact]
	public void Tutorials_ThrottleJoystickAndTapOnLevel1_LandingAndBreathOnLevel2_GlideOnLevel3 ()
	{
		// Level 1: drag the throttle up, then the joystick, then tap to fire.
		Play.Start (1);
		Assert.True (Active ("FlyPopup"));
		Assert.Equal ("Drag up to fly", Get<Text> ("FlyPopup/Text").text);
		Assert.True (Get<Image> ("PointingFinger").enabled);
		// The throttle is the Lift axis (2·value − 1), neutral at its middle; past 0.8 the dragon climbs and the tutorial goes on.
		Scrollbar throttle = Get<Scrollbar> ("FlyBar");
		Assert.Equal (0.5f, throttle.value);
		float y = Play.Dragon.transform.position.y;
		Assert.True (Host.Bar ("FlyBar", 0.9f));
		// The bar at 0.9 gives 2·0.9 − 1 = 0.8 on the Lift axis.
		Assert.Equal (0.8f, UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Lift"), 3);
		Host.Frame ();
		Assert.False (Active ("FlyPopup"));
		Assert.False (Get<Image> ("PointingFinger").enabled);
		Host.Wait (1.2f);
		Assert.True (Play.Dragon.transform.position.y > y + 3, "no climb");
		Assert.True (Active ("JoystickPopup"));
		Assert.False (Active ("ControlsCanvas"));
		// Once this tutorial step is over, the Lift axis is back at neutral.
		Assert.Equal (0f, UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Lift"));
		TapControl tap = Play.Dragon.GetComponent<TapControl> ();
		Assert.False (tap.enabled);
		Host.Drag (150, 100, 150, 250);
		Host.Wait (3.5f);
		Assert.False (Active ("JoystickPopup"));
		Assert.True (Active ("TapToFirePopup"));
		Assert.True (tap.enabled);
		Assert.All (new[] { "PointingArrowLevel1", "PointingArrow1", "PointingArrow2" }, a => Assert.True (Get<MeshRenderer> (a).enabled));
		Host.TakeLog ();
		Host.Tap (640, 200);
		Host.Wait (1);
		Assert.False (Active ("TapToFirePopup"));
		Assert.Contains ("sound: FIREBALLSOUND", Host.Log);

		// Level 2: tapping comes on with the landing, the breath popup near the enemies.
		Play.Start (2);
		tap = Play.Dragon.GetComponent<TapControl> ();
		Assert.False (tap.enabled);
		Land ();
		Assert.True (tap.enabled);
		Assert.False (Active ("FireBreathPopup"));
		WalkToEnemies ();
		Host.Wait (1.5f);
		Assert.True (Active ("FireBreathPopup"));
		Host.TakeLog ();
		Assert.True (Host.Click ("btn_LandAttack"));
		Assert.False (Active ("FireBreathPopup"));
		Assert.Contains ("analytics: Tutorial:FireBreath", Host.Log);

		// Level 3: the glide-attack popup, no joystick, single taps blocked; a double tap closes the popup.
		Play.Start (3);
		Assert.True (Active ("GlideAttackPopup"));
		Assert.False (Active ("ControlsCanvas"));
		Assert.False (Object.FindObjectOfType<EasyMobileJoystick> ().enableJoyStick);
		Host.TakeLog ();
		Host.Tap (640, 200);
		Host.Wait (1);
		Assert.DoesNotContain ("sound: FIREBALLSOUND", Host.Log);
		Assert.Null (Object.FindObjectOfType<FireballObject> ());
		// Two taps with no frame between them count as a double tap.
		Host.Tap (640, 200);
		Host.Tap (640, 200);
		Host.Frame ();
		Assert.False (Active ("GlideAttackPopup"));
		NoErrors ();
	}

	[Fact]
	public void HudExtras_ReticleOverTheGroundAhead_FpsCounter_ScorePanelShownAndHidden ()
	{
		Play.Start (1);
		Transform dragon = Play.Dragon.transform, reticle = GameObject.Find ("AimReticle").transform;
		CanvasGroup score = Get<CanvasGroup> ("ScoreEventPanel");
		System.Action overTheGroundAhead = () => {
			// The third argument compares to one decimal place.
			Assert.Equal (1, reticle.position.y, 1);
			Assert.InRange (reticle.position.z - dragon.position.z, 10, 100);
		};
		overTheGroundAhead ();
		// The counter reads the host's frame time, 1/30 s by default.
		Assert.Equal ("FPS = 30.00", Get<Text> ("FPS").text);
		Assert.Equal (0, score.alpha);
		try {
			Host.FrameTime = 1 / 20f;
			Host.Wait (1);
			Assert.Equal ("FPS = 20.00", Get<Text> ("FPS").text);
		} finally {
			// FrameTime is shared by all tests, so it is restored even when the assert fails.
			Host.FrameTime = 1 / 30f;
		}

		// Landed in front of the boxes: fireballs destroy them, each kill shows on the panel for a while.
		Land ();
		overTheGroundAhead ();
		for (int i = 0; i < 3; i++)
			Click ("btn_Fire");
		Assert.Equal (1, score.alpha);
		// The panel shows the count after the kill, here 0.
		Assert.Equal ("Kill! 0 left", Get<Text> ("ScoreEventPanel/Text").text);
		Host.Wait (2);
		Assert.Equal (0, score.alpha);

		// Survival has no mission count: a kill shows without one.
		Play.Start (1, survival: true);
		GameObject monster = GameObject.FindWithTag ("Monster");
		for (int i = 0; i < 3; i++) monster.GetComponent<EnemyHealthController> ().reduceHealth (Variables.DamageType.FireBall);
		Assert.Equal ("Kill!", Get<Text> ("ScoreEventPanel/Text").text);
		Assert.Equal (1, Get<CanvasGroup> ("ScoreEventPanel").alpha);
		NoErrors ();
	}
}
