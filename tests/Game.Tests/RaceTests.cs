/*
 * Builds the horse race in code and registers the builder as scene 5, so each test loads a fresh
 * copy through Host. The scene holds a camera, a HUD, a manager with the level preview, a
 * calibration menu, a horse with its controller components and a straight track of boxes. Race
 * loads the scene, skips the preview and waits until PlayerController is enabled. Tests then steer
 * with simulated acceleration or drags, move obstacles next to the horse with Move, and advance
 * simulated time with Host.Wait, Host.Frame or Until. Assertions find objects by name and tag, so
 * these must match what Scene creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The horse race: its components in a scene built as Unity would hold it.
public class RaceTests : World
{
	static GameObject Go (string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject (name) { tag = tag };
		// Parented without keeping world position, then placed in world space, so x, y and z are
		// world coordinates whatever the parent.
		if (parent) g.transform.SetParent (parent.transform, false);
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static GameObject Box (string name, string tag, float x, float y, float z, float sx, float sy, float sz, bool trigger = false, bool body = false)
	{
		GameObject g = Go (name, null, tag, x, y, z);
		// The collider is centred on the object and scale stays 1, so the sizes are world units.
		var box = g.AddComponent<BoxCollider> ();
		(box.size, box.isTrigger) = (new Vector3 (sx, sy, sz), trigger);
		// The hurdle's kinematic body is checked to turn dynamic once the horse hits it.
		if (body) g.AddComponent<Rigidbody> ().isKinematic = true;
		return g;
	}

	/// <summary>
	/// With on false the image starts disabled, as the AI dots must stay hidden until the race
	/// begins.
	/// </summary>
	static Image Img (string name, GameObject parent, bool on = true) { Image i = Go (name, parent).AddComponent<Image> (); i.enabled = on; return i; }

	// Track along +z: stable at 0, hurdle at 30, wrong-way trigger at 40, water 50–54, finish at 80.
	static void Scene ()
	{
		GameObject cam = Go ("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<SmoothFollow> ();

		GameObject hud = Go ("HUD", null, "Hud");
		hud.AddComponent<Canvas> ();
		// The dragon game's HUD script: the race reads its graphics; off, as its Update drives a DragonController.
		var events = hud.AddComponent<EventHandler> ();
		events.enabled = false;
		events.LoadingImage = Go ("Loading", hud);
		events.enemyHealthPanel = Go ("EnemyHealthPanel", hud).AddComponent<CanvasGroup> ();
		Go ("Stats", Go ("TopLeft", hud)).AddComponent<MovementEffect> ();

		GameObject manager = Go ("Manager", null, "Manager");
		manager.AddComponent<FadeInOut> ();
		manager.AddComponent<Refrences> ();
		manager.AddComponent<GameOverManager> ();
		manager.AddComponent<StarsPerLevel> ();
		var preview = manager.AddComponent<LevelsPreview> ();
		// One speed per level, matching the two groups of preview points below.
		preview.cameraMovementSpeed = new[] { 30f, 30f };
		GameObject points = Go ("PreviewPoints");
		preview.PreviewPointsMainParent = points.transform;
		// One group per level, each point facing the origin. currentLevel 1 uses the second group
		// of three points, which the preview test flies through.
		foreach (var level in new[] { new[] { new Vector3 (0, 10, -20), new Vector3 (0, 10, 20) },
			new[] { new Vector3 (20, 10, -20), new Vector3 (20, 10, 40), new Vector3 (-20, 10, 80) } }) {
			GameObject group = Go ("Level", points);
			foreach (Vector3 p in level) Go ("Point", group, "Untagged", p.x, p.y, p.z).transform.LookAt (Vector3.zero);
		}
		GameObject stables = Go ("StablePositions");
		Go ("Level1", stables, "Untagged", 0, 0, 5);
		// The stable position for currentLevel 1: the preview test expects the stable at (0, 0,
		// 1).
		Go ("Level2", stables, "Untagged", 0, 0, 1);
		preview.StablePositionsPerLevelParent = stables.transform;
		GameObject stable = Go ("Stable");
		preview.Stable = stable.transform;
		// Two doors whose target angles, +90 and -90, the preview test checks they reach.
		preview.stableDoors = new[] { 90f, -90f }.Select (a => { var d = Go ("Door", stable).AddComponent<StableDoors> (); d.Angle = a; return d; }).ToArray ();
		preview.AIPlayerDots = new[] { Img ("AIDot1", hud, false), Img ("AIDot2", hud, false) };
		GameObject canvas = Go ("PreviewCanvas");
		canvas.AddComponent<Canvas> ();
		preview.BlackImage = Img ("Black", canvas);
		preview.ButtonSkip = Go ("btn_Skip", canvas).AddComponent<Button> ();
		preview.ButtonSkip.gameObject.AddComponent<Image> ();
		// Wires the button by method name to the preview's SkipButton, as a saved listener would
		// be.
		preview.ButtonSkip.onClick.AddPersistentCall (preview, "SkipButton");
		preview.CountDownText = Go ("CountDown", canvas).AddComponent<Text> ();
		preview.CountDownText.gameObject.AddComponent<Animator> ();

		GameObject calibration = Go ("CalibrationMenu");
		calibration.AddComponent<Canvas> ();
		var calibrate = calibration.AddComponent<CalibrationMenuListener> ();
		calibrate.calibrationText = Go ("txt_Calibration", calibration).AddComponent<Text> ();
		Go ("btn_Calibrate", calibration).AddComponent<Button> ().onClick.AddPersistentCall (calibrate, "onCalibrationBarClick");

		GameObject horse = Go ("Horse", null, "Player", 0, 1, 0);
		// The 1×2×2 box centred at y 1 puts the horse's feet on the ground's top at y 0. Frozen
		// rotation leaves the yaw to the scripts.
		horse.AddComponent<BoxCollider> ().size = new Vector3 (1, 2, 2);
		horse.AddComponent<Rigidbody> ().freezeRotation = true;
		horse.AddComponent<Animator> ();
		horse.AddComponent<PlayerController> ();
		var swipe = horse.AddComponent<JumpOnSwipe> ();
		// Pixel thresholds: a swipe needs 100 px upward and may drift at most 60 px sideways.
		swipe.MinSwipeDistance = 100;
		swipe.SwipeAllowedVariance = 60;
		// Four controllers named Jump1 to Jump4; the running test expects Jump2 in use.
		horse.AddComponent<PlayerJumpSetter> ().jumpAnimators = Enumerable.Range (1, 4).Select (i => new RuntimeAnimatorController { name = "Jump" + i }).ToArray ();
		horse.AddComponent<HurdleHit> ();
		horse.AddComponent<PlayerEffectsController> ();
		horse.AddComponent<AutoRotator> ();
		foreach (string fx in new[] { "WindEffect", "RunningEffect", "WaterEffect" }) Go (fx, horse).AddComponent<ParticleSystem> ();
		// The camera point for the finish, offset from the horse and facing it; the finish test
		// checks the camera reaches it.
		Go ("LevelEnd", horse, "Untagged", 4, 3, 6).transform.LookAt (horse.transform);

		// Ground spans z -100 to 50 and 54 to 200, with water filling 50 to 54; all tops are at y
		// 0.
		Box ("Ground", "Untagged", 0, -0.5f, -25, 40, 1, 150);
		Box ("Water", "Water", 0, -0.5f, 52, 40, 1, 4);
		Box ("Ground", "Untagged", 0, -0.5f, 127, 40, 1, 146);
		// Spans x 0.45 to 1.45 against the horse's -0.5 to 0.5, so the horse clips it by 0.05 at z
		// 30.
		Box ("Hurdle", "JumpObstacle", 0.95f, 0.5f, 30, 1, 1, 0.2f, false, true);
		Box ("WrongWay", "Untagged", 0, 1, 40, 40, 4, 1, true).AddComponent<WrongWay> ();
		GameObject finish = Box ("FinishLine", "Untagged", 0, 1, 80, 40, 4, 1, true);
		finish.AddComponent<FinsihLine> ();
		finish.AddComponent<LevelEndEffect> ();
		// Ten units aside, clear of the horse until a test moves it.
		Box ("AIHorse", "AIHorses", 10, 1, 0, 1, 2, 2, false, true);
		// Both walls sit 100 units off the track until a test moves one onto the horse.
		Box ("OuterWall", "OuterWall", 100, 1, 0, 40, 4, 40, true);
		Box ("InnerWall", "InnerWall", -100, 1, 0, 40, 4, 40, true);
	}

	static GameObject Horse => GameObject.FindWithTag ("Player");
	static PlayerController Controller => Horse.GetComponent<PlayerController> ();
	static Animator Anim => Horse.GetComponent<Animator> ();
	static LevelsPreview Preview => UnityEngine.Object.FindObjectOfType<LevelsPreview> ();
	/// <summary>
	/// DeltaAngle maps 0..360 to -180..180, so turning left reads negative: 340 degrees gives -20.
	/// </summary>
	static float Yaw => Mathf.DeltaAngle (0, Horse.transform.eulerAngles.y);
	static float Z => Horse.transform.position.z;
	static void Move (string name, Vector3 to) => GameObject.Find (name).transform.position = to;

	static void Until (Func<bool> done)
	{
		// Checks before each frame; 900 frames are 30 seconds at the 1/30 frame time the swipe
		// test restores.
		for (int frames = 0; !done (); frames++) {
			Assert.True (frames < 900, "timed out");
			Host.Frame ();
		}
	}

	static void Load ()
	{
		Host.RegisterScene ("Race", 5, Scene);
		Host.LoadScene (5);
		Host.Frame ();
	}

	// From the start, skipped to the race (after the preview began): the horse runs.
	static void Race ()
	{
		Load ();
		// One second in, the preview has started, so the skip interrupts it.
		Host.Wait (1);
		Click ("btn_Skip");
		Until (() => Controller.enabled);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void Preview_FliesThePointsCountsDownAndStartsTheRace (bool skip)
	{
		UserPrefs.currentLevel = 1;
		Load ();
		Horse.transform.rotation = Quaternion.Euler (0, -20, 0);	// facing a little left of the track: the doors open all the same
		// The second group, which currentLevel 1 selects.
		Transform[] points = GameObject.Find ("PreviewPoints").transform.GetChild (1).Cast<Transform> ().ToArray ();
		Transform cam = Camera.main.transform, stats = GameObject.Find ("Stats").transform;
		Text count = Preview.CountDownText;
		Image black = Preview.BlackImage;
		Assert.Equal (new Vector3 (0, 0, 1), GameObject.Find ("Stable").transform.position);
		Assert.Equal (points [0].position, cam.position);
		// Where the stats panel should end once shown: 500 units to the right.
		Vector3 statsShown = stats.localPosition + new Vector3 (500, 0, 0);
		var visited = new HashSet<int> ();
		var texts = new List<string> { "" };
		float blackMax = 0;
		Until (() => {
			// Clicks once, when 1.5 s have passed and the button is live. The camera then leaves
			// the first point, so only that one is recorded.
			if (skip && Time.time >= 1.5f && Preview.ButtonSkip.interactable) Host.Click ("btn_Skip");
			// Records every point the camera passes within 0.5 units, each change of the countdown
			// text and the peak alpha of the black fade.
			for (int i = 0; i < points.Length; i++) if (Vector3.Distance (cam.position, points [i].position) < 0.5f) visited.Add (i);
			if (count.text != texts.Last ()) texts.Add (count.text);
			blackMax = Math.Max (blackMax, black.canvasRenderer.GetAlpha ());
			return Controller.enabled;
		});
		Assert.Equal (skip ? 1 : 3, visited.Count);
		Assert.False (Preview.ButtonSkip.interactable);
		Assert.Equal (1f, blackMax);
		Assert.False (black.gameObject.activeSelf);
		Assert.Equal (new[] { "", "3", "2", "1", "Go" }, texts);
		// Substring(7) drops the "sound: " prefix of each logged sound.
		Assert.Equal (new[] { "BEAGLESOUND", "THREE", "TWO", "ONE", "GOSOUND", "DOOROPENING" }, Host.Log.Where (l => l.StartsWith ("sound:")).Select (l => l.Substring (7)));
		Assert.True (Anim.GetBool ("Run") && Horse.GetComponent<JumpOnSwipe> ().enabled);
		Assert.All (Preview.AIPlayerDots, d => Assert.True (d.enabled));
		float z = Z;
		Host.Wait (1);
		// About 10 units covered in one second of running.
		Assert.InRange (Z - z, 9f, 11f);
		Assert.Equal ("", count.text);
		// Each door within 5 degrees of its target, whichever way the horse faced.
		Assert.All (UnityEngine.Object.FindObjectsOfType<StableDoors> (), d => Assert.True (Quaternion.Angle (d.transform.rotation, Quaternion.Euler (0, d.Angle, 0)) < 5));
		Assert.True (Vector3.Distance (stats.localPosition, statsShown) < 100);
		Assert.True (Camera.main.GetComponent<SmoothFollow> ().enabled);
		NoErrors ();
	}

	[Fact]
	public void Running_ForwardSteeredByTiltFromCalibrationAndTheSensitivityBarSlowedByAIHorses ()
	{
		// The tilt at the start is taken as neutral: after half a second the yaw is still about 0.
		Input.SetAcceleration (new Vector3 (0.3f, 0, 0));
		Race ();
		Assert.Equal ("Jump2", Anim.runtimeAnimatorController.name);
		Host.Wait (0.5f);
		Assert.InRange (Yaw, -0.5f, 0.5f);
		Input.SetAcceleration (new Vector3 (0.5f, 0, 0));
		Host.Wait (0.5f);
		float turned = Yaw;
		// Tilting 0.2 past neutral turns 5 to 8 degrees in half a second.
		Assert.InRange (turned, 5, 8);
		Assert.True (Host.Click ("btn_Calibrate"));
		Host.Frame ();
		Assert.Equal ("3", GameObject.Find ("txt_Calibration").GetComponent<Text> ().text);
		Host.Wait (0.5f);
		// Calibrating at 0.5 makes that tilt neutral, so the yaw stops changing.
		Assert.InRange (Yaw, turned - 0.5f, turned + 0.5f);
		Host.Wait (3);
		Assert.Null (GameObject.Find ("CalibrationMenu"));
		float speed = Controller.translateSpeed;
		// Overlapping the AI horse costs 0.75 of speed.
		Move ("AIHorse", Horse.transform.position + new Vector3 (-0.9f, 0, 0));
		Host.Wait (0.1f);
		Assert.Equal (speed - 0.75f, Controller.translateSpeed);
		// The race's pause menu: the prefab with its tilt-sensitivity bar.
		var pause = (GameObject)Resources.Load ("uGUIMenus/PauseMenu");
		// The scrollbar is added to the loaded prefab and wired to TiltSensitivityChanged;
		// Instantiate copies both, and the copy's bar is the one driven.
		Scrollbar bar = Go ("TiltSensitivity", pause).AddComponent<Scrollbar> ();
		bar.onValueChanged.AddPersistentCall (pause.GetComponent<LevelExitListener> (), "TiltSensitivityChanged");
		bar = UnityEngine.Object.Instantiate (pause).GetComponentInChildren<Scrollbar> ();
		Host.Frame ();
		bar.value = 0.4f;
		// The bar's value becomes turnSpeed, and the open menu pauses time.
		Assert.Equal (0.4f, Controller.turnSpeed);
		Assert.Equal (0f, Time.timeScale);
		// The steering follows the sensitivity: at the bar's top as fast as before the menu, at its middle half that.
		Time.timeScale = 1;	// (the horse's pause menu can't resume: its resume lines need a DragonController)
		// 0.7 is again 0.2 past the 0.5 calibration, so at sensitivity 1 the yaw should change by
		// turned, and at 0.5 by half of it.
		Input.SetAcceleration (new Vector3 (0.7f, 0, 0));
		foreach (float sensitivity in new[] { 1f, 0.5f }) {
			bar.value = sensitivity;
			float yaw = Yaw;
			Host.Wait (0.5f);
			Assert.InRange (Yaw - yaw, turned * sensitivity - 0.5f, turned * sensitivity + 0.5f);
		}
		NoErrors ();
	}

	[Fact]
	public void Finish_FirstAcrossWinsInSlowMotionThenWallsTurnTheHorse ()
	{
		Race ();
		Until (() => Controller.LevelComplete);
		Assert.True (Shown ("LevelComplete") && Variables.isLevelComplete && Anim.GetBool ("Jump"));
		Assert.Contains ("sound: AUDIENCECHEER", Host.Log);
		Assert.All (Preview.AIPlayerDots, d => Assert.False (d.enabled));
		// The win plays in slow motion with the follow camera off; 3.2 s later both are restored.
		Assert.Equal (0.5f, Time.timeScale);
		Assert.False (Camera.main.GetComponent<SmoothFollow> ().enabled);
		Host.Wait (1);
		Assert.True (Vector3.Distance (Camera.main.transform.position, Horse.transform.Find ("LevelEnd").position) < 1);
		Host.Wait (3.2f);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Camera.main.GetComponent<SmoothFollow> ().enabled);
		// An AI horse crossing after the win does not turn it into a loss.
		Move ("AIHorse", new Vector3 (5, 1, 80));
		Host.Wait (0.2f);
		Assert.False (Shown ("LevelFail"));

		Move ("OuterWall", Horse.transform.position);
		Host.Wait (0.3f);
		float left = Yaw;
		Assert.True (left < -10, "outer wall turns left: " + left);
		// The outer wall is moved away for one frame before the inner wall arrives, so only one
		// wall touches the horse at a time.
		Move ("OuterWall", new Vector3 (100, 1, 0));
		Host.Frame ();
		Move ("InnerWall", Horse.transform.position);
		Host.Wait (0.3f);
		Assert.True (Mathf.DeltaAngle (left, Yaw) > 10, "inner wall turns right");
		NoErrors ();
	}

	[Fact]
	public void Finish_AfterAnAIHorse_FailsTheLevel ()
	{
		Race ();
		// The AI horse is placed on the finish line ahead of the player, so it crosses first.
		Move ("AIHorse", new Vector3 (5, 1, 80));
		Until (() => Controller.LevelComplete);
		// One more frame for the fail screen to show.
		Host.Frame ();
		Assert.True (Shown ("LevelFail") && !Shown ("LevelComplete") && !Variables.isLevelComplete);
		Assert.DoesNotContain ("sound: AUDIENCECHEER", Host.Log);
		NoErrors ();
	}

	[Fact]
	public void HurdleAndWater_EachSlowTheHorseByThreeQuartersOnce ()
	{
		Race ();
		Until (() => Z > 35);
		// The hurdle cuts the speed by 0.75, from 10 to 9.25; the water cuts it again to 8.5.
		Assert.Equal (9.25f, Controller.translateSpeed);
		Assert.False (GameObject.Find ("Hurdle").GetComponent<Rigidbody> ().isKinematic);
		Until (() => Z > 52.5f);
		Assert.True (Controller.effectsController.isOnWater && Horse.transform.Find ("WaterEffect").GetComponent<ParticleSystem> ().isPlaying);
		Until (() => Z > 70);
		Assert.Equal (8.5f, Controller.translateSpeed);
		Assert.Single (Host.Log, "sound: HITSOUND");
		Assert.Single (Host.Log, "sound: WATERSPLASHSOUND");
		Assert.False (Controller.effectsController.isOnWater || Horse.transform.Find ("WaterEffect").GetComponent<ParticleSystem> ().isPlaying);
		Assert.Contains ("sound: RUNSOUND", Host.Log);
		NoErrors ();
	}

	[Theory]
	[InlineData (640, 200, 640, 500, true)]
	[InlineData (640, 500, 640, 200, false)]
	[InlineData (640, 200, 1040, 300, false)]
	public void Swipe_JumpsOnlyUpwardWithinTheSidewaysVariance (float x, float y, float x2, float y2, bool jumps)
	{
		Race ();
		var tutorial = new GameObject ("JumpTutorial(Clone)");	// level 1's jump tutorial: a jump ends it
		Host.Drag (x, y, x2, y2);
		// The jump destroys the tutorial object, and Unity's == treats a destroyed object as null.
		Assert.Equal (jumps, tutorial == null);
		Assert.Equal (jumps, Anim.GetBool ("Jump"));
		// Gravity is off during a jump and back on within 1.3 s.
		Assert.Equal (jumps, !Horse.GetComponent<Rigidbody> ().useGravity);
		Assert.Equal (jumps, Host.Log.Contains ("sound: NEIGHSOUND"));
		Host.Wait (1.3f);
		Assert.True (Horse.GetComponent<Rigidbody> ().useGravity);
		NoErrors ();
	}

	[Fact]
	public void Swipe_JumpsOnceHoweverLongTheFingerMovesOn ()
	{
		Race ();
		try {
			Host.FrameTime = 0.15f;	// a slow swipe: the finger moves on for 1.5 s
			Host.Drag (640, 100, 640, 700);
		} finally {
			Host.FrameTime = 1 / 30f;
		}
		// However long the finger keeps moving, one swipe neighs once.
		Assert.Single (Host.Log, "sound: NEIGHSOUND");
		Assert.True (Horse.GetComponent<Rigidbody> ().useGravity);
		NoErrors ();
	}

	[Fact]
	public void WrongWay_FlipsOnEverySecondCrossing ()
	{
		Race ();
		var seen = new List<bool> ();
		for (int i = 0; i < 4; i++) {
			// Put 3 units ahead each time; 0.6 s is enough to cross it. Only the second and fourth
			// crossings flip the flag.
			Move ("WrongWay", Horse.transform.position + new Vector3 (0, 0, 3));
			Host.Wait (0.6f);
			seen.Add (Controller.PlayerOnWrongWay);
		}
		Assert.Equal (new[] { false, true, false, true }, seen);
		NoErrors ();
	}
}
