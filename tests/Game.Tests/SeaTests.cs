/*
 * Tests the sea game's NPC movement, NPC health, player spawning, joystick steering and menu
 * buttons on scenes built in code. Each test builds its objects with Obj and Npc, advances game
 * time through Host and checks positions, yaws, animator states, button results and loaded levels.
 * World's constructor runs before each test, so each one starts from an empty scene with reset
 * prefs and flags. The last test registers SeaLevel as scene 2, so loading that level rebuilds the
 * player and the calibration menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The sea game's ally script as it drives NPCAlly: it swims while NPCManager has activated it.
public class SeaAlly : NPCAlly { void Update () { if (isActive) navigate (); } }

// The sea game's scripts on scenes built here as the sea scenes hold them.
public class SeaTests : World
{
	/// <summary>
	/// Sets the tag before the parent, and sets the world position after parenting, so the object
	/// ends up exactly at `at` whatever the parent's transform is.
	/// </summary>
	static GameObject Obj (string name, Vector3 at, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.SetParent (parent);
		go.transform.position = at;
		return go;
	}

	// A sea creature: kinematic body, small collider, animator with its states (off until NPCManager turns it on),
	// set up as its sea script's Start does.
	static T Npc<T> (string name, Vector3 at, bool animatorOn = true) where T : NPC
	{
		GameObject go = Obj (name, at);
		go.AddComponent<Rigidbody> ().isKinematic = true;
		go.AddComponent<SphereCollider> ();
		var anim = go.AddComponent<Animator> ();
		anim.AddState ("IsIdle");
		anim.AddState ("IsLocomotion");
		anim.enabled = animatorOn;
		T npc = go.AddComponent<T> ();
		npc.initializeComponents ();
		npc.getPlayer ();
		return npc;
	}

	// The sea script's Update calling the NPC each frame.
	static void Swim (float seconds, Action call) { for (float t = 0; t < seconds - 1e-4f; t += Host.FrameTime) { call (); Host.Frame (); } }
	static float Yaw (Component c) => c.transform.eulerAngles.y;
	static string State (Component c) => c.GetComponent<Animator> ().currentStateName;
	static void Near (float expected, float actual, float within = 0.01f) => Assert.InRange (actual, expected - within, expected + within);

	/// <summary>
	/// NPCs are created with animators off. The test expects NPCManager to turn on only those it
	/// activates.
	/// </summary>
	[Fact]
	public void NpcsNearThePlayerAreActivatedAndSwim_FarOnesWait_FishGroupsKeepAnimatorsOff ()
	{
		Obj ("Mermaid", Vector3.zero, tag: "Player");
		// The dolphin sits 149 units from the player and the shark 151. The test expects the first
		// to be activated and the second to stay exactly where it started.
		var dolphin = Npc<SeaAlly> ("Dolphin", new Vector3 (0, 0, 149), false);
		var shark = Npc<SeaAlly> ("Shark", new Vector3 (0, 0, -151), false);
		// The fish is expected to swim, by its yaw, while its animator stays off.
		var fish = Npc<SeaAlly> ("TropicalFishGroup (1)", new Vector3 (20, 0, 0), false);
		var turtle = Npc<NPCQuest> ("Turtle", new Vector3 (-20, 0, 0), false);
		// All three allies get the same parameters, so distance and name are the only differences
		// between them.
		foreach (var ally in new[] { dolphin, shark, fish }) ally.setParameters (3, 4, 9, 2);
		dolphin.useAnimator (true);
		turtle.setParameters (3, 1);
		new GameObject ("NPCManager").AddComponent<NPCManager> ();

		// Allies move from SeaAlly's Update once activated. The turtle has no such script and is
		// driven by this call.
		Swim (1.5f, turtle.navigate);

		Assert.True (dolphin.GetComponent<Animator> ().enabled);
		Assert.Equal ("IsLocomotion", State (dolphin));
		Assert.True (Yaw (dolphin) > 0 && dolphin.transform.position.z > 149);
		Assert.True (Yaw (fish) > 0);
		Assert.False (fish.GetComponent<Animator> ().enabled);
		Assert.Equal (new Vector3 (0, 0, -151), shark.transform.position);
		Assert.False (shark.GetComponent<Animator> ().enabled);
		Assert.Equal ("IsIdle", State (turtle));
		NoErrors ();
	}

	[Fact]
	public void Ally_NavigatesByCasualSpeedAndTurnSpeed_FollowTurnsToThePlayer_GoAwayAtEscapeSpeed ()
	{
		GameObject player = Obj ("Mermaid", new Vector3 (10, 0, 0), tag: "Player");
		var ally = Npc<NPCAlly> ("Dolphin", Vector3.zero);
		// Casual speed 3, turn speed 4 and escape speed 9 are the values the checks below measure
		// against.
		ally.setParameters (3, 4, 9, 4);
		Host.Frame ();

		ally.navigate ();
		Host.Frame ();
		// One navigate call should move 3 × FrameTime along +z and add 4 degrees of yaw in the
		// same frame.
		Near (3 * Host.FrameTime, ally.transform.position.z);
		Near (4, Yaw (ally));

		Swim (1, ally.followPlayer);
		Vector3 toPlayer = player.transform.position - ally.transform.position;
		// After one second of following, the ally should face within 5 degrees of the player and
		// be closer than the starting 10 units.
		Assert.True (Vector3.Angle (ally.transform.forward, toPlayer) < 5);
		Assert.True (toPlayer.magnitude < 8);

		// Records the position and heading before goAway, so the next step can be measured along
		// the old forward direction.
		Vector3 from = ally.transform.position, ahead = ally.transform.forward;
		ally.goAway ();
		Host.Frame ();
		// One frame of goAway should cover 9 × FrameTime along that heading.
		Near (9 * Host.FrameTime, Vector3.Dot (ally.transform.position - from, ahead));
		NoErrors ();
	}

	[Fact]
	public void Quest_MoveStatusFlipsEachWalkInterval_TurnsOnlyWhenSettingOff ()
	{
		Obj ("Mermaid", new Vector3 (50, 0, 0), tag: "Player");
		var turtle = Npc<NPCQuest> ("Turtle", Vector3.zero);
		// With speed 3 and interval 1, the turtle should swim about 3 units in the first second,
		// idle for the next second without turning, then swim again while turning to 180 degrees.
		turtle.setParameters (3, 1);

		Swim (0.5f, turtle.navigate);
		Assert.Equal ("IsLocomotion", State (turtle));
		Swim (1, turtle.navigate);   // stopped at 1 s without turning
		Assert.Equal ("IsIdle", State (turtle));
		Near (3, turtle.transform.position.z, 0.15f);
		Near (0, Yaw (turtle));
		Swim (1, turtle.navigate);   // set off at 2 s, turning half round over a second
		Assert.Equal ("IsLocomotion", State (turtle));
		// Halfway through the turning second the yaw should be near 90, allowing 10 degrees of
		// slack.
		Near (90, Yaw (turtle), 10);
		Swim (1, turtle.navigate);   // stopped at 3 s, turned
		Assert.Equal ("IsIdle", State (turtle));
		Near (180, Yaw (turtle), 0.5f);
		NoErrors ();
	}

	[Fact]
	public void Health_AtOrBelowZeroIsDeath ()
	{
		// Health starts at 10: 9 damage leaves 1 and alive, 1 more reaches 0 and dead, and a
		// further 5 goes below zero and stays dead.
		var health = new NPCHealth (10);
		health.reduceHealth (9);
		Assert.False (health.getDeathStatus ());
		health.reduceHealth (1);
		Assert.True (health.getDeathStatus ());
		health.reduceHealth (5);
		Assert.True (health.getDeathStatus ());
	}

	[Fact]
	public void ChosenPlayerSpawnsAtTheLevelsPointAndSwimsWithTheJoystick ()
	{
		// Player 1 and level 2 should choose the second prefab and the point Level2, at (20, 1.5,
		// 0) and yaw 60.
		UserPrefs.playerID = 1;
		UserPrefs.currentLevel = 2;
		GameObject prefabs = Obj ("Prefabs", Vector3.zero);
		// The prefabs sit under an inactive parent, so FindWithTag("Player") can only find the
		// spawned clone.
		prefabs.SetActive (false);
		var players = new GameObject [2];
		for (int i = 0; i < 2; i++) {
			players [i] = Obj ("Mermaid" + i, Vector3.zero, prefabs.transform, "Player");
			players [i].AddComponent<CharacterController> ();
			players [i].AddComponent<Animator> ();
			players [i].AddComponent<PlayerController> ();
		}
		Transform points = Obj ("SpawnPositions", Vector3.zero, tag: Tags.spawnPositions).transform;
		for (int i = 0; i < 4; i++)
			Obj ("Level" + i, new Vector3 (i * 10, 1.5f, 0), points).transform.rotation = Quaternion.Euler (0, i * 30, 0);
		Obj ("Seabed", Vector3.zero).AddComponent<BoxCollider> ().size = new Vector3 (200, 1, 200);
		Obj ("Joystick", Vector3.zero, tag: "Joystick").AddComponent<EasyMobileJoystick> ();
		GameObject spawner = Obj ("PlayerSpawnManager", Vector3.zero);
		// Kept inactive while players is assigned, so that the array is set before the spawner's
		// Awake and Start run on activation.
		spawner.SetActive (false);
		spawner.AddComponent<PlayerSpawnManager> ().players = players;
		spawner.SetActive (true);
		Host.Frame ();

		GameObject player = GameObject.FindWithTag ("Player");
		Assert.Equal ("Mermaid1(Clone)", player.name);
		Assert.Equal (new Vector3 (20, 1.5f, 0), player.transform.position);
		Near (60, Yaw (player.transform));

		// An upward drag should move the player more than 1.4 units along its 60-degree heading
		// with no sideways drift. A rightward drag should turn it to between 70 and 75 degrees.
		Host.Drag (60, 60, 60, 160);
		Vector3 moved = player.transform.position - new Vector3 (20, 1.5f, 0);
		Assert.True (Vector3.Dot (moved, Quaternion.Euler (0, 60, 0) * Vector3.forward) > 1.4f);
		Near (0, Vector3.Cross (moved, Quaternion.Euler (0, 60, 0) * Vector3.forward).magnitude);
		Host.Drag (60, 60, 160, 60);
		Assert.InRange (Yaw (player.transform), 70, 75);
		// At the speed its parameters set, twice the default: twice as far.
		player.GetComponent<PlayerController> ().IntializeParamters (20);
		Vector3 at = player.transform.position;
		Host.Drag (60, 60, 60, 160);
		Near (2 * moved.magnitude, (player.transform.position - at).magnitude, 0.1f);
		NoErrors ();
	}

	/// <summary>
	/// A null listener makes the button call a QuestCompleteListener added to the button itself.
	/// The method is registered by name.
	/// </summary>
	static void Btn (GameObject menu, string name, MonoBehaviour listener, string method)
	{
		GameObject b = Obj (name, Vector3.zero, menu.transform);
		b.AddComponent<CanvasGroup> ();
		b.AddComponent<Button> ().onClick.AddPersistentCall (listener ?? b.AddComponent<QuestCompleteListener> (), method);
	}

	static void QuestComplete ()
	{
		GameObject menu = Obj ("QuestComplete", Vector3.zero, tag: "QuestComplete");
		menu.AddComponent<Canvas> ();
		// The share image starts hidden. The main test expects it to be shown once recording is
		// off.
		Obj ("img_Share", Vector3.zero, menu.transform).AddComponent<CanvasGroup> ().alpha = 0;
		foreach (string name in new[] { "btn_Resume", "btn_Restart", "btn_Home", "btn_Facebook", "btn_Twitter", "btn_Everyplay" })
			Btn (menu, name, null, "OnBtnClick");
		// One frame lets the menu's components start before any click.
		Host.Frame ();
	}

	// Scene 2, the sea level: the player (tilt-steered, no joystick) and the calibration menu over it.
	static void SeaLevel ()
	{
		Obj ("Player", Vector3.zero, tag: "Player").AddComponent<PlayerController> ();
		GameObject menu = Obj ("CalibrationMenu", Vector3.zero);
		menu.AddComponent<Canvas> ();
		var listener = menu.AddComponent<CalibrationMenuListener> ();
		listener.calibrationText = Obj ("txt_Count", Vector3.zero, menu.transform).AddComponent<Text> ();
		Btn (menu, "btn_Calibration", listener, "onCalibrationBarClick");
	}

	/// <summary>
	/// With recording on, the social buttons should refuse clicks and Everyplay should accept. With
	/// recording off, the reverse should hold.
	/// </summary>
	[Fact]
	public void QuestCompleteMenuButtons_RestartLevelsCalibrationTakesTheTiltOnceCounts321AndCloses ()
	{
		Host.RegisterScene ("SeaLevel", 2, SeaLevel);
		var manager = Obj ("Manager", Vector3.zero).AddComponent<GameManager> ();
		UserPrefs.canRecord = true;
		QuestComplete ();
		Assert.False (Host.Click ("btn_Facebook") || Host.Click ("btn_Twitter"));
		Assert.True (Host.Click ("btn_Everyplay"));
		UnityEngine.Object.Destroy (GameObject.FindWithTag ("QuestComplete"));
		// The frame completes the destroy before a fresh menu with the same names is built.
		Host.Frame ();
		UserPrefs.canRecord = false;
		QuestComplete ();
		Assert.False (Host.Click ("btn_Everyplay"));
		Assert.Equal (1, GameObject.Find ("img_Share").GetComponent<CanvasGroup> ().alpha);

		Click ("btn_Facebook");
		Assert.Contains ("open url: http://www.facebook.com/examplegamestudio", Host.Log);
		Assert.True (UserPrefs.isFbFan);
		Click ("btn_Resume");
		Assert.False (Shown ("QuestComplete"));
		Assert.Equal (GameManager.GameState.GAMEPLAY, manager.GetCurrentGameState ());
		QuestComplete ();
		Click ("btn_Restart");
		// Restart should reload level 2, which builds SeaLevel.
		Assert.Equal (2, Application.loadedLevel);
		Assert.False (Shown ("QuestComplete"));

		// The first calibration click reads tilt 0.3 and shows 3. A second click at tilt 0.6 is
		// accepted but must not change the reference, which stays 0.3 after the 3-2-1 count closes
		// the menu.
		Input.SetAcceleration (new Vector3 (0.3f, 0, 0));
		Assert.True (Host.Click ("btn_Calibration"));
		Text count = GameObject.Find ("txt_Count").GetComponent<Text> ();
		Assert.Equal ("3", count.text);
		Host.Wait (1.5f);
		Input.SetAcceleration (new Vector3 (0.6f, 0, 0));
		Assert.True (Host.Click ("btn_Calibration"));
		Assert.Equal ("2", count.text);
		Host.Wait (1);
		Assert.Equal ("1", count.text);
		Host.Wait (1);
		Assert.Null (GameObject.Find ("CalibrationMenu"));
		Assert.Equal (0.3f, GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().accelerometerRefrenceVal);

		QuestComplete ();
		Click ("btn_Home");
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		Assert.False (Shown ("QuestComplete"));
		NoErrors ();
	}
}
