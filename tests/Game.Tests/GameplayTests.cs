/*
 * Drives the gameplay scene the way a player does and checks what follows. Each test starts a
 * level with Play.Start or Play.Preview and moves time with Host.Wait or Host.Frame. It then reads
 * the dragon's flags, transform and animator state name, the HUD under the object tagged Hud, the
 * text dump from Screen, and the sound and analytics lines in Host.Log. Land and Descend hold the
 * shared Lift axis and set it back to 0, so a later step starts from neutral. Every test ends with
 * NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Dragon play from the gameplay scene's start as the menus reach it (Play), driven as a player drives it:
// the joystick (a drag held on its corner), the Lift axis, taps on the world, HUD buttons and keys.
public class GameplayTests : World
{
	static DragonController Dragon => Play.Dragon;
	static string State => Dragon.GetComponent<Animator> ().currentStateName;
	static float Health => Hud<Image> ("PlayerHealth").fillAmount;
	static T Hud<T> (string path) where T : Component => GameObject.FindWithTag ("Hud").transform.Find (path).GetComponent<T> ();
	/// <summary>
	/// Counts whole-line matches only, so a line with any extra text is not counted.
	/// </summary>
	static int Logged (string line) => Host.Log.Count (l => l == line);

	// The joystick pushed from its centre by (x, y) pixels (100 = full) and held for some seconds.
	static void Joystick (float x, float y, float seconds) => Host.Drag (150, 100, 150 + x, 100 + y, seconds);

	// Lift down until the dragon lands, then let go.
	static void Land ()
	{
		Input.SetAxis ("Lift", -1);
		// At most 60 waits of 0.5 s, 30 s of game time; the loop stops as soon as IsFlying turns
		// false.
		for (int i = 0; i < 60 && Dragon.IsFlying; i++) Host.Wait (0.5f);
		Input.SetAxis ("Lift", 0);
		// The 1.5 s after releasing Lift runs before IsLanding is checked, so the check sees the
		// state after release rather than during the descent.
		Host.Wait (1.5f);
		Assert.True (Dragon.IsLanding, "the dragon never landed");
	}

	// A tap where the screen shows a point of the world.
	static void TapAt (Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint (world);
		// Only y is checked, so a point below or above the screen fails here instead of sending a
		// tap off screen; x is not checked.
		Assert.InRange (p.y, 0, UnityEngine.Screen.height);
		Host.Tap (p.x, p.y);
	}

	/// <summary>
	/// Ranks by distance to the dragon; with no object of the tag, LINQ's First throws
	/// InvalidOperationException.
	/// </summary>
	static GameObject Nearest (string tag) => GameObject.FindGameObjectsWithTag (tag).OrderBy (g => (g.transform.position - Dragon.transform.position).magnitude).First ();

	// Lift down for a while: low enough to see the targets ahead.
	static void Descend ()
	{
		// Unlike Land, this does not wait for touchdown: 6.5 s of Lift down and 4 s neutral leave
		// the dragon low but still flying.
		Input.SetAxis ("Lift", -1);
		Host.Wait (6.5f);
		Input.SetAxis ("Lift", 0);
		Host.Wait (4);
	}

	[Fact]
	public void LevelStart_PlacesTheLevelPreviewsItsTargetTypesItsLineThenSkipTurnsPlayOn ()
	{
		Play.Preview (4);
		Assert.NotNull (GameObject.Find ("Level4(Clone)"));
		// Child 0 of the level clone is the target the preview camera must face, within 1°.
		Transform target = GameObject.Find ("Level4(Clone)").transform.GetChild (0), cam = Camera.main.transform;
		Assert.True (Vector3.Angle (cam.forward, target.position - cam.position) < 1, "the camera does not look at the target");
		string line = Constants.LEVEL_DESCRIPTION [3], typed = GameObject.Find ("DescriptionText").GetComponent<Text> ().text;
		// A non-empty strict prefix of the line means the text is still being typed when Preview
		// returns; level n reads its line at index n − 1, so level 4 uses index 3.
		Assert.True (typed.Length > 0 && typed.Length < line.Length && line.StartsWith (typed), "not typing: " + typed);
		// During the preview the dump marks the health bar "(faded)"; after Skip the entry ends
		// right after "1", which is why \r is stripped and \n is matched.
		Assert.Contains ("fill PlayerHealth: 1 (faded)", Screen ());
		Assert.False (Dragon.GetComponent<TapControl> ().enabled);
		// Enemy detection spheres have radius 0 during the preview and 15 once play is on.
		Assert.All (Object.FindObjectsOfType<PlayerDetection> (), d => Assert.Equal (0, d.GetComponent<SphereCollider> ().radius));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("TargetIcon"));
		// At 1/30 s a frame, a 60-letter line gets 2 s plus a 0.5 s margin.
		Host.Wait (line.Length * Host.FrameTime + 0.5f);	// a letter a frame at most
		Assert.Contains ("text DescriptionText: " + line, Screen ());

		Play.Skip ();
		Assert.DoesNotContain ("SkipButton", Screen ());
		Assert.DoesNotContain ("DescriptionText", Screen ());
		Assert.Contains ("fill PlayerHealth: 1\n", Screen ().Replace ("\r", ""));
		Assert.Contains ("text Text: Lift\n", Screen ().Replace ("\r", ""));
		Assert.True (Dragon.GetComponent<TapControl> ().enabled);
		Assert.True (Object.FindObjectOfType<EasyMobileJoystick> ().enableJoyStick);
		Assert.All (Object.FindObjectsOfType<PlayerDetection> (), d => Assert.Equal (15, d.GetComponent<SphereCollider> ().radius));
		// The expected target count is row 0 of totalFoodPerLevel at column 3, which is level 4's
		// entry.
		Assert.Equal (Constants.totalFoodPerLevel [0, 3], GameObject.FindGameObjectsWithTag ("TargetIcon").Length);
		NoErrors ();
	}

	[Fact]
	public void Survival_PlacesTheFreeModeDataWithItsLineAndTurnsTappingOn ()
	{
		// The survival line sits at index 18, while a numbered level n uses n − 1.
		Play.Preview (0, survival: true);
		Assert.NotNull (GameObject.Find ("FreeModeData(Clone)"));
		Host.Wait (Constants.LEVEL_DESCRIPTION [18].Length * Host.FrameTime + 0.5f);
		Assert.Contains ("text DescriptionText: " + Constants.LEVEL_DESCRIPTION [18], Screen ());
		Play.Skip ();
		Assert.True (Dragon.GetComponent<TapControl> ().enabled);
		NoErrors ();
	}

	[Fact]
	public void Flight_JoystickTiltsSpeedsAndTurnsLiftClimbsAndLandsJoystickWalksCameraFollowsWallShakesIt ()
	{
		Play.Start (2);
		SmoothFollow follow = Camera.main.GetComponent<SmoothFollow> ();
		// A y of 120 is past the full push of 100.
		Joystick (0, 120, 2);
		Assert.InRange (Dragon.transform.eulerAngles.x, 5, 60);	// nose down
		Assert.True (Dragon.DragonModel.velocity.z > 3, "no speed ahead");
		// Speeding up pulls the follow distance past 29.5; 3 s later it must be back under 26,
		// with the camera 20 to 35 units away.
		Assert.True (follow.myDistance > 29.5f, "the camera did not pull back");
		Host.Wait (3);
		Assert.True (follow.myDistance < 26, "the camera did not close in again");
		Assert.InRange ((Camera.main.transform.position - Dragon.transform.position).magnitude, 20, 35);

		float yaw = Dragon.transform.eulerAngles.y;
		Joystick (120, 40, 2);
		// DeltaAngle gives the signed shortest difference, so a yaw wrapping past 360 still
		// counts. A right push turns +5..+90°, a left one −90..−5°.
		Assert.InRange (Mathf.DeltaAngle (yaw, Dragon.transform.eulerAngles.y), 5, 90);
		Host.Wait (2);
		yaw = Dragon.transform.eulerAngles.y;
		Joystick (-120, 40, 2);
		Assert.InRange (Mathf.DeltaAngle (yaw, Dragon.transform.eulerAngles.y), -90, -5);

		// Flying on slowly, the camera follows smoothly; into a castle wall just ahead, it shakes.
		Joystick (0, 120, 1);
		// Jerk takes, over 10 camera positions, the largest second difference p[i+1] − 2p[i] +
		// p[i−1]. Positions 0, 1, 2 on a line give 0; positions 0, 1, 3 give 1. Open air must stay
		// under 0.1; a wall 9 units ahead must push it over 0.3.
		Assert.True (Jerk (Frames (10)) < 0.1f, "the camera shook in open air");
		GameObject.Find ("CastleWall").transform.position = Dragon.transform.position + Dragon.transform.forward * 9;
		Assert.True (Jerk (Frames (10)) > 0.3f, "the camera did not shake");

		float y = Dragon.transform.position.y;
		Input.SetAxis ("Lift", 1);
		Host.Wait (2);
		Assert.True (Dragon.transform.position.y > y + 3, "no climb");
		Assert.True (Dragon.IsFlying);
		Land ();
		Assert.Equal ("idle", State);
		Vector3 at = Dragon.transform.position;
		Joystick (0, -90, 1);	// back, away from the monsters ahead
		Assert.Equal ("walk", State);
		// More than 3 units moved while still landed.
		Assert.True (Dragon.IsLanding && (Dragon.transform.position - at).magnitude > 3, "no walk");
		Input.SetAxis ("Lift", 1);
		Host.Wait (1);
		Assert.True (Dragon.IsFlying && Dragon.transform.position.y > 3, "no take-off");
		Assert.Contains (State, new[] { "takeoff", "fly" });

		NoErrors ();
	}

	[Fact]
	public void Fireball_TapBreathesOneAtTheTappedTargetGroundExplodesAndSetsVillagersRunningFireButtonThrowsAhead ()
	{
		Play.Start (4);
		Descend ();
		GameObject villager = Nearest ("NormalHuman");
		// Aims 2 units above the villager's root position.
		TapAt (villager.transform.position + Vector3.up * 2);
		Assert.True (Enters ("firebreath", 0.5f), "no fire breath");
		Assert.Equal (1, Logged ("sound: FIREBALLSOUND"));
		Host.Wait (1);
		// One fireball hit leaves the enemy bar at 0.66.
		Assert.Contains ("fill EnemyHealth: 0.66\n", Screen ().Replace ("\r", ""));
		Assert.Equal ("Villager", Hud<Image> ("EnemyHealthPanel/EnemyPicture").sprite.name);
		Assert.Equal (1, Hud<CanvasGroup> ("EnemyHealthPanel").alpha);
		Assert.All (Object.FindObjectsOfType<MovementAI> (), m => Assert.True (m.runningMode));	// level 4: any hit sets them running

		Vector3 ground = Dragon.transform.position + Dragon.transform.forward * 40;
		// The ground point is 40 units ahead of the dragon, shifted 15 units along world x, at
		// height 0. Two sounds, two explosions and two scorch marks follow, so the fireball aimed
		// at the villager exploded and left a mark too.
		TapAt (new Vector3 (ground.x + 15, 0, ground.z));
		Host.Wait (1.5f);
		Assert.Equal (2, Logged ("sound: FIREBALLSOUND"));
		Assert.Equal (2, Logged ("sound: EXPLOSIONSOUND"));
		Assert.Equal (2, GameObject.FindObjectsOfType<Transform> ().Count (t => t.name == "BlackGroundEffect(Clone)"));

		Click ("btn_Fire");
		Input.SetKeyDown (KeyCode.Space);
		Host.Frame ();
		// The button and Space each throw one more fireball, taking the count from 2 to 4.
		Assert.Equal (4, Logged ("sound: FIREBALLSOUND"));
		Transform ball = GameObject.FindObjectsOfType<FireballObject> ().Last ().transform;
		Vector3 from = ball.position;
		Host.Frame ();
		// The newest fireball's movement over one frame must be within 30° of the dragon's
		// forward.
		Assert.True (Vector3.Angle (ball.position - from, Dragon.transform.forward) < 30, "not thrown ahead");
		NoErrors ();
	}

	[Fact]
	public void Fireball_AtAnEnemyDragonBurnsItAndShowsItOnTheEnemyBar ()
	{
		Play.Start (7);
		Host.Wait (4);	// up to its hovering height, the enemies' height
		GameObject enemy = Nearest ("AIDragon");
		TapAt (enemy.transform.position);
		Host.Wait (1.5f);
		// In the ParticleSystem stub, isPlaying falls back to playOnAwake until Play or Stop is
		// called.
		Assert.True (enemy.GetComponentInChildren<ParticleSystem> ().isPlaying, "no burn");
		Assert.Equal ("Enemy_Dragon", Hud<Image> ("EnemyHealthPanel/EnemyPicture").sprite.name);
		// Checked to 2 decimal places.
		Assert.Equal (0.66f, Hud<Image> ("EnemyHealthPanel/EnemyHealth").fillAmount, 2);
		NoErrors ();
	}

	[Fact]
	public void LandAttack_LandedTheButtonBreathesFireThatHurtsTheMonsterInFront ()
	{
		Play.Start (5);
		Land ();
		Joystick (0, 120, 2.4f);	// up to the first monster
		Host.Wait (1.5f);
		Assert.True (Host.Click ("btn_LandAttack"));
		Assert.StartsWith ("landBreath", State);
		Assert.Equal ("Skeleton", Hud<Image> ("EnemyHealthPanel/EnemyPicture").sprite.name);
		Assert.Equal (0.66f, Hud<Image> ("EnemyHealthPanel/EnemyHealth").fillAmount, 2);	// the breath's blast ahead
		Host.Frame ();
		// One frame after the blast, the flame particles push the bar below 0.65.
		Assert.True (Hud<Image> ("EnemyHealthPanel/EnemyHealth").fillAmount < 0.65f, "no flame hit");	// its particles
		NoErrors ();
	}

	[Fact]
	public void LandBreath_NeverTheSameAnimationTwiceInARow ()
	{
		Play.Start (4);
		Land ();
		var breaths = new List<string> ();
		// 15 clicks, 0.3 s apart.
		for (int i = 0; i < 15; i++) {
			Assert.True (Host.Click ("btn_LandAttack"));
			breaths.Add (State);
			Host.Wait (0.3f);
		}
		Assert.Equal (new[] { "landBreath", "landBreath1", "landBreath2" }, breaths.Distinct ().OrderBy (b => b));
		// The one-argument Zip pairs each state with the next one, giving 14 pairs, and no pair
		// may repeat.
		Assert.All (breaths.Zip (breaths.Skip (1)), p => Assert.NotEqual (p.First, p.Second));
		NoErrors ();
	}

	[Fact]
	public void Grab_DoubleTapFliesToTheHumanInACinematicViewFlyAttackGrabsAndKillsIt ()
	{
		Play.Start (4);
		Descend ();
		GameObject human = Nearest ("NormalHuman");
		int left = Variables.currentMissionCount;
		TapAt (human.transform.position + Vector3.up * 2);
		// The two taps come with no wait between them, so they count as a double tap.
		TapAt (human.transform.position + Vector3.up * 2);
		Assert.True (Dragon.isGrabbingTarget);
		Assert.False (Camera.main.GetComponent<SmoothFollow> ().enabled);
		Assert.Contains ("button btn_Fire (not interactable)", Screen ());
		// Up to 300 frames, 10 s at 30 frames a second, until the time scale leaves 1.
		for (int i = 0; i < 300 && Time.timeScale == 1; i++) Host.Frame ();
		Assert.Equal (0.6f, Time.timeScale);	// the fly attack, in slow motion, close to the human
		Assert.InRange ((Dragon.transform.position - human.transform.position).magnitude, 8, 20);
		Host.Wait (2);
		Assert.Equal (left - 1, Variables.currentMissionCount);
		Assert.Equal ("Kill! " + (left - 1) + " left", Hud<Text> ("ScoreEventPanel/Text").text);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Camera.main.GetComponent<SmoothFollow> ().enabled);
		Assert.Contains ("button btn_Fire\n", Screen ().Replace ("\r", ""));
		Host.Wait (2);
		// This relies on UnityEngine.Object's == treating a destroyed object as null.
		Assert.True (human == null, "the human is still there");
		NoErrors ();
	}

	[Fact]
	public void PickUp_NextToAHumanTheHudButtonHandsTheDragonToItsAI ()
	{
		Play.Start (4);
		Land ();
		PlayerAIPickUp pickUp = Dragon.GetComponent<PlayerAIPickUp> ();
		// Up to 10 half-second pushes forward, stopping once the pick-up has a target.
		for (int i = 0; i < 10 && pickUp.targetObject == null; i++) Joystick (0, 120, 0.5f);
		Assert.NotNull (pickUp.targetObject);
		Click ("btn_PickUp");
		// The player loses control: the controller and tapping are off, the dragon's own AIRig
		// runs with the human as Target, and the human's rig under its parent is stopped.
		Assert.False (Dragon.enabled);
		Assert.False (Dragon.GetComponent<TapControl> ().enabled);
		AIRig rig = Dragon.GetComponentInChildren<AIRig> ();
		Assert.True (rig.AI.IsActive);
		Assert.Same (pickUp.targetObject, rig.AI.WorkingMemory.GetItem<GameObject> ("Target"));
		Assert.False (pickUp.targetObject.transform.parent.GetComponentInChildren<AIRig> ().AI.IsActive);
		NoErrors ();
	}

	// Landed by the monsters of level 5, the dragon stays until its health is gone.
	static void DieByMonsters (bool survival)
	{
		Play.Start (5, survival);
		Land ();
		Joystick (0, 120, 2.4f);
		Host.Wait (1);
		// After 2.4 s of pushing forward and 1 s of waiting, the dragon must be in the monsters'
		// reach.
		Assert.True (Variables.isNear);
		float health = Health;
		Host.Wait (2);
		Assert.True (Health < health, "the monsters did not hurt the dragon");
		// At most 60 half-second waits, 30 s in all.
		for (int i = 0; i < 60 && Health > 0; i++) Host.Wait (0.5f);
		Assert.Equal (0, Health, 3);
	}

	[Fact]
	public void Health_MonstersInRangeHurtTheDragonAtZeroItDiesTheyStopAndTheFailMenuFollows ()
	{
		DieByMonsters (survival: false);
		Host.Wait (1);
		Assert.Equal ("landDeath", State);
		Assert.False (Variables.isNear);
		Assert.All (Object.FindObjectsOfType<PlayerDetection> (), d => Assert.Equal (0, d.GetComponent<SphereCollider> ().radius));
		// At 1 s after death the fail menu is not shown yet; 1.5 s later it is, and only once.
		Assert.False (Shown ("LevelFail"));
		Host.Wait (1.5f);
		Assert.True (Shown ("LevelFail"));
		Assert.Equal (0, Health, 3);
		Assert.Equal (1, Logged ("sound: PLAYERDEATHSOUND"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("LevelFail"));
		NoErrors ();
	}

	[Fact]
	public void HealthAtZero_KillsTheDragonOnce_InSurvivalTheRunEndsCompleted ()
	{
		DieByMonsters (survival: true);
		// In survival, death brings one completion, logged once, and no fail menu.
		Host.Wait (3);
		Assert.Equal (1, Logged ("sound: PLAYERDEATHSOUND"));
		Assert.Equal (1, Logged ("analytics: Gameplay:FreeModeCompleted"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("LevelComplete"));
		Assert.False (Shown ("LevelFail"));
		NoErrors ();
	}

	// Whether the dragon's animator enters that state within some seconds.
	static bool Enters (string state, float seconds)
	{
		// The state is checked before each frame, so a state already current returns true at once.
		// With 0.5 s at 1/30 s a frame, that is about 15 checks.
		for (float t = 0; t < seconds; t += Host.FrameTime, Host.Frame ())
			if (State == state) return true;
		return false;
	}

	// The camera's positions over the next frames.
	static List<Vector3> Frames (int frames)
	{
		var p = new List<Vector3> ();
		// Each position is taken after its frame, so N frames give N positions.
		for (int i = 0; i < frames; i++) { Host.Frame (); p.Add (Camera.main.transform.position); }
		return p;
	}

	// The largest change of the camera's step from one frame to the next.
	static float Jerk (List<Vector3> p) => Enumerable.Range (1, p.Count - 2).Max (i => (p [i + 1] - 2 * p [i] + p [i - 1]).magnitude);
}
