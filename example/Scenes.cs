// The game's two scenes, built in code as Unity would load them: only the objects, tags, components
// and inspector values that the scripts look up.
using System;
using System.Reflection;
using RAIN.Core;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds both scenes in code: Register hands each builder to Host with its scene's name and index.
/// Go and the small helpers below make every object, and Target fills the level templates.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before Host.LoadScene, as Program does: it registers first and then loads index 0,
	/// the menu.
	/// </summary>
	public static void Register ()
	{
		Host.RegisterScene ("MenuScene", 0, Menu);
		Host.RegisterScene ("Dragon Sim Life Env2", 1, Game);
	}

	// MenuScene: cameras, Referrer, SocialManager, SwitchScene (starts the menu and its music on each visit)
	// and, on the first visit, the manager that DontDestroyOnLoad keeps from then on.
	public static void Menu ()
	{
		// Unity's Camera.main finds a camera by the MainCamera tag.
		Go ("Main Camera", tag: "MainCamera").AddComponent<Camera> ();
		Go ("ParticleCamera").AddComponent<Camera> ();
		// Referrer comes from a Resources folder; if Resources.Load finds nothing, the Instantiate
		// call fails.
		Object.Instantiate (Resources.Load ("Referrer"));
		Go ("SocialManager", tag: "SocialManager").AddComponent<SocialManager> ();
		Go ("SwitchScene").AddComponent<SwitchScene> ();
		// A MenuManager surviving from an earlier visit means the managers already exist; without
		// this return, every return to the menu would add another MenuManager, SubMenuManager and
		// TapStreamManager.
		if (Object.FindObjectOfType<MenuManager> ()) return;
		GameObject m = Go ("MenuManager");
		// The menus load from uGUIMenus/<name> in the order ModeSelectionMenu, MainMenu,
		// PlayerSelectionMenu, Loading; a missing one becomes a null entry.
		m.AddComponent<MenuManager> ().MenusArray = Array.ConvertAll (new[] { "ModeSelectionMenu", "MainMenu", "PlayerSelectionMenu", "Loading" }, n => (GameObject)Resources.Load ("uGUIMenus/" + n));
		m.AddComponent<SubMenuManager> ();
		m.AddComponent<TapStreamManager> ();
	}

	// Each career level's target kind (as LevelSelectionMenuListener.setMissionType) — Props, Monsters,
	// Archers, NormalHuman, AIDragons — and survival's mix; counts are Constants.totalFoodPerLevel.
	const string Kinds = "PMANMADMMPADMNAMDA", Survival = "MANDMAN";

	/// <summary>
	/// The gameplay scene: the Manager with the level and game-over scripts, the HUD and controls,
	/// the camera, the world boxes, the dragon, and an inactive Prefabs root holding the fireball
	/// and every level's targets.
	/// </summary>
	public static void Game ()
	{
		Object.Instantiate (Resources.Load ("Referrer"));
		// EnemyHealthController finds GameOverManager through this tag, and Refrences reaches
		// FadeInOut, PreviewingLevels and GameOverManager with GetComponent, so all of them must
		// stay on this one object.
		GameObject manager = Go ("Manager", tag: "Manager");
		manager.AddComponent<FadeInOut> ();
		var levels = manager.AddComponent<LevelsDevelopment> ();
		var preview = manager.AddComponent<PreviewingLevels> ();
		manager.AddComponent<Refrences> ();
		manager.AddComponent<GameOverManager> ();
		manager.AddComponent<StarsPerLevel> ();
		manager.AddComponent<PauseResume> ();

		// HUD: every graphic under the root (EventHandler fades them all), buttons calling EventHandler.
		GameObject hud = Go ("HUD", tag: "Hud");
		// Refrences and EnemyHealthController look up EventHandler through the Hud tag.
		hud.AddComponent<Canvas> ();
		var events = hud.AddComponent<EventHandler> ();
		events.originalSpeed = 10;
		// The sprites are named like Target's objects, which add a row number to the name;
		// EnemyHealthController passes the hit target's name, such as Skeleton0, to
		// showEnemyHealthBarBG.
		events.enemyImages = Array.ConvertAll (new[] { "Skeleton", "Red_monster", "Enemy_Dragon", "Villager" }, n => new Sprite (n));
		// Fill starts each bar at fillAmount 1, that is, full.
		events.playerHealthBar = Fill (hud, "PlayerHealth");
		events.staminaBar = Fill (hud, "Stamina");
		events.speedBar = Fill (hud, "Speed");
		GameObject panel = Go ("EnemyHealthPanel", hud);
		events.enemyHealthPanel = panel.AddComponent<CanvasGroup> ();
		events.enemyHealthBarBG = Go ("EnemyPicture", panel).AddComponent<Image> ();
		events.enemyHealthBar = Go ("EnemyHealth", panel).AddComponent<Image> ();
		Button (hud, "btn_Pause", events, "OnPauseClick");
		Button (hud, "btn_Camera", events, "OnCameraBtnClick");
		Button (hud, "btn_Fire", events, "OnFireClick");
		// Both method names go on onClick, so one click calls onAttackBtnDown and onUp; the button
		// is hidden on the next line.
		events.landAttackBtn = Button (hud, "btn_LandAttack", events, "onAttackBtnDown", "onUp");
		events.landAttackBtn.SetActive (false);
		GameObject pickUp = Go ("btn_PickUp", hud);
		Go ("FPS", hud).AddComponent<Text> ().gameObject.AddComponent<CSharpFPS> ();
		GameObject score = Go ("ScoreEventPanel", hud);
		var scores = score.AddComponent<ScoreEventManager> ();
		scores.eventCanvasGroup = score.AddComponent<CanvasGroup> ();
		// eventText starts empty; EnemyHealthController.Die writes each kill message into it.
		scores.eventText = Label (score, "Text", "");

		// Joystick, throttle (ControlsCanvas) and the preview canvas with the tutorial popups.
		GameObject joystick = preview.Joystick = Go ("Joystick", tag: "Joystick");
		// PlayerController looks for this Joystick tag to choose joystick steering over tilt
		// steering.
		joystick.AddComponent<EasyMobileJoystick> ();
		preview.joystickBackground = Go ("JoystickBackground", joystick).AddComponent<GUITexture> ();
		preview.joystickCursor = Go ("JoystickCursor", joystick).AddComponent<GUITexture> ();

		GameObject controls = preview.controlsCanvas = Go ("ControlsCanvas");
		controls.AddComponent<Canvas> ();
		GameObject throttle = Go ("Throttle", controls);
		throttle.AddComponent<CanvasGroup> ();
		var handler = throttle.AddComponent<PlayerControlHandler> ();
		handler.FlyBar = Go ("FlyBar", throttle).AddComponent<Scrollbar> ();
		handler.FlyBar.onValueChanged.AddPersistentCall (handler, "OnValueChanged");
		// Worked values for the Lift formula: bar 0 gives Lift -1, bar 0.5 gives 0, bar 1 gives
		// +1.
		handler.FlyBar.onValueChanged.AddListener (v => CrossPlatformInputManager.SetAxis ("Lift", 2 * v - 1));	// the throttle is the Lift axis
		// Set after both listeners are attached; the middle position corresponds to Lift 0.
		handler.FlyBar.value = 0.5f;
		Label (throttle, "Text", "Lift");

		GameObject canvas = Go ("PreviewCanvas");
		canvas.AddComponent<Canvas> ();
		// The button's target is a PreviewCanvas added to this same canvas, so a click calls that
		// component's SkipButton method.
		preview.SkipButton = Button (canvas, "SkipButton", canvas.AddComponent<PreviewCanvas> (), "SkipButton");
		(preview.blackImage = Go ("BlackImage", canvas)).AddComponent<Image> ();
		// frame and FrameImage are the GameObject and the Image of the same child.
		preview.FrameImage = (preview.frame = Go ("FrameImage", canvas)).AddComponent<Image> ();
		(preview.levelDescriptionPanel = Go ("LevelDescriptionPanel", canvas)).AddComponent<Animator> ();
		preview.DescriptionText = Label (preview.levelDescriptionPanel, "DescriptionText", "");
		preview.FlyPopup = Popup (canvas, "FlyPopup", "");
		preview.JoystickPopup = Popup (canvas, "JoystickPopup", "Move the joystick to fly");
		preview.TapToFirePopup = Popup (canvas, "TapToFirePopup", "Tap to throw a fireball");
		preview.fireBreathPopup = Popup (canvas, "FireBreathPopup", "Press the attack button to breathe fire");
		preview.glideAttackPopUp = Popup (canvas, "GlideAttackPopup", "Double tap an enemy to grab it");
		GameObject finger = Go ("PointingFinger", canvas);
		preview.PointingFinger = finger.AddComponent<Animator> ();
		// Only the finger's Animator goes to PreviewingLevels; its image starts disabled.
		finger.AddComponent<Image> ().enabled = false;
		events.LoadingImage = Popup (canvas, "LoadingImage", "Loading...");	// not under the HUD, whose fade would hide it at once

		// Camera behind the dragon; the world: ground, a castle with a wall, a lake.
		GameObject cam = Go ("Main Camera", tag: "MainCamera", at: new Vector3 (0, 38, -23.5f));
		cam.AddComponent<Camera> ();
		cam.AddComponent<SmoothFollow> ();
		cam.AddComponent<ShakeCamera> ();
		cam.AddComponent<CameraPositionController> ();

		// The centre at y -5 with a height of 10 puts the ground's top at y 0, the height where
		// the targets' bases sit.
		Box (Go ("Ground", tag: "ground", at: new Vector3 (0, -5, 0)), new Vector3 (4000, 10, 4000));
		// The castle spans x -350 to -250, y 0 to 10 and z 250 to 350.
		Box (Go ("Castle", tag: "CastleGround", at: new Vector3 (-300, 5, 300)), new Vector3 (100, 10, 100));
		// The wall spans z 240 to 250 and y 0 to 40, so it stands along the castle's near edge at
		// z 250 and rises 30 above the castle's top.
		Box (Go ("CastleWall", tag: "Walls", at: new Vector3 (-300, 20, 245)), new Vector3 (100, 40, 10));
		// As a trigger 2 high, the lake stops nothing that moves into it.
		Box (Go ("Lake", tag: "Water", at: new Vector3 (300, 0, 300)), new Vector3 (200, 2, 200)).isTrigger = true;

		// The dragon (layer 2: world taps pass through it), its animator states and their animation events.
		GameObject dragon = Go ("Dragon", tag: "Player", at: new Vector3 (0, 30, 0), layer: 2);
		var body = dragon.AddComponent<Rigidbody> ();
		body.drag = 1;
		body.angularDrag = 3;
		var capsule = dragon.AddComponent<CapsuleCollider> ();
		capsule.radius = 1.5f;
		capsule.height = 6;
		// Direction 2 lays the capsule along local Z, the dragon's forward axis: 6 long and 3
		// across.
		capsule.direction = 2;
		// This radius-5 trigger sphere is handed to DragonController as flyCollider.
		var flyCollider = Sphere (dragon, 5, true);
		var control = dragon.AddComponent<DragonController> ();
		var animation = dragon.AddComponent<DragonAnimationController> ();
		var animator = animation.DragonAnimatior = dragon.AddComponent<Animator> ();
		animation.dragonController = control;
		control.DragonModel = body;
		control.ModelAnimationController = animation;
		control.flyCollider = flyCollider;
		control.GlideChangeValue = 40;
		// The animation scripts switch between these states by name; each state runs the behaviour
		// given with it.
		animator.AddState ("idle", new Idle ());
		animator.AddState ("fly", new Fly ());
		animator.AddState ("takeoff", new TakeOff ());
		animator.AddState ("landing", new Landing ());
		animator.AddState ("fly-glide", new Glide ());
		animator.AddState ("walk", new Walk ());
		animator.AddState ("landattack", new LandAttack ());
		animator.AddState ("firebreath", new FireBreath ());
		// The firebreath state raises two events, throwFireBall and DisbaleTapToFirePopUp.
		animator.AddEvent ("firebreath", "throwFireBall");
		animator.AddEvent ("firebreath", "DisbaleTapToFirePopUp");
		// All three land breath states use LandBreath plus Breath, which starts and stops the
		// LandBreath particles, and each raises GroundAttack.
		foreach (string s in new[] { "landBreath", "landBreath1", "landBreath2" }) {
			animator.AddState (s, new LandBreath (), new Breath ());
			animator.AddEvent (s, "GroundAttack");
		}
		// These five states get no behaviour here; FlyAttack gets FlyAttackClip just below.
		foreach (string s in new[] { "FlyAttack", "landDeath", "flyingDeath", "fallToGround", "LevelCompletionBreath" })
			animator.AddState (s);
		animator.AddState ("FlyAttack", new FlyAttackClip ());
		animator.SetExits ("landDeath");	// the death clips end the dragon's animation: only a flying death falls to the ground
		animator.SetExits ("flyingDeath", "fallToGround");
		animator.SetExits ("fallToGround");
		var tap = dragon.AddComponent<TapControl> ();
		tap.dragonAnimationController = animation;
		tap.dragonController = control;
		// FirePosition is 6 ahead of the dragon's centre, just outside the flyCollider's radius of
		// 5; FireTarget is 40 ahead, the same offset as a level's first target from its level
		// root.
		tap.FirePosition = Go ("FirePosition", dragon, at: new Vector3 (0, 0, 6)).transform;
		tap.firePos = Go ("FireTarget", dragon, at: new Vector3 (0, 0, 40)).transform;
		// The PickUp button, made earlier without a listener, is wired here because its target
		// PlayerAI is created on the dragon in this same statement.
		pickUp.AddComponent<UnityEngine.UI.Button> ().onClick.AddPersistentCall (dragon.AddComponent<PlayerAI> (), "PickUp");
		dragon.AddComponent<AttackController> ();
		dragon.AddComponent<PlayerAIPickUp> ();
		Go ("Model", dragon).AddComponent<SkinnedMeshRenderer> ();
		Go ("AIDetection", dragon).AddComponent<AIDragonDetection> ();
		// The dragon's own AIRig is made inactive.
		Go ("AI", dragon).AddComponent<AIRig> ().AI.IsActive = false;
		GameObject aim = Go ("AimReticle", dragon);
		// isChild is not public, so it is set by reflection; if the field were renamed, GetField
		// would return null and SetValue would throw.
		typeof (AimReticleController).GetField ("isChild", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (aim.AddComponent<AimReticleController> (), true);
		Go ("Reticle", aim).AddComponent<MeshRenderer> ();
		GameObject breath = Go ("LandBreath", dragon, layer: 2);	// part of the dragon: world taps pass through it
		breath.AddComponent<ParticleSystem> ().playOnAwake = false;
		breath.AddComponent<LandBreathController> ();
		// The box is 4 wide, 3 high and 10 long, centred 7 ahead, so it covers z 2 to 12 in front
		// of the dragon; the next line makes it a trigger.
		Box (breath, new Vector3 (4, 3, 10)).center = new Vector3 (0, 0, 7);
		breath.GetComponent<BoxCollider> ().isTrigger = true;

		// Templates that the scripts instantiate, kept out of the scene under an inactive root.
		GameObject prefabs = Go ("Prefabs", active: false);
		// The fireball is on layer 2, has no gravity, and uses a solid sphere of radius 1.
		GameObject fireball = tap.FireBall = Go ("FireBall", prefabs, layer: 2);
		fireball.AddComponent<FireballObject> ();
		fireball.AddComponent<Rigidbody> ().useGravity = false;
		Sphere (fireball, 1, false);
		// One template for each letter of Kinds, 18 in all; totalFoodPerLevel[0, i] needs at least
		// that many columns or the count lookup throws.
		levels.AllLevelsData = new GameObject[Kinds.Length];
		for (int i = 0; i < Kinds.Length; i++) {
			// Example: i 0 makes Level1; Kinds[0] is 'P' and totalFoodPerLevel[0, 0] is 3, so
			// WoodenBox0 to WoodenBox2 go at z 40, 52 and 64.
			GameObject level = levels.AllLevelsData [i] = Go ("Level" + (i + 1), prefabs);
			Go ("PreviewTarget", level, at: new Vector3 (0, 0, 60));
			for (int j = 0; j < Constants.totalFoodPerLevel [0, i]; j++)
				Target (Kinds [i], level, j);
			// Level1 gets three pointing arrows, Level3 gets one, and every other level gets none;
			// all their renderers start off.
			foreach (string arrow in i == 0 ? new[] { "PointingArrowLevel1", "PointingArrow1", "PointingArrow2" } : i == 2 ? new[] { "PointingArrow3" } : new string[0])
				Go (arrow, level, at: new Vector3 (0, 10, 40)).AddComponent<MeshRenderer> ().enabled = false;
			// Level3, Level9 and Level18 also get two villagers. They are numbered 10 and 11, so
			// they sit at z 160 and 172, beyond any of the level's own targets.
			if (i == 2 || i == 8 || i == 17)
				for (int j = 0; j < 2; j++) Target ('N', level, 10 + j);
		}
		GameObject free = levels.FreeModeData = Go ("FreeModeData", prefabs, "FreeModeData");
		Go ("PreviewTarget", Go ("Village", free), at: new Vector3 (0, 0, 60));
		// Survival's seven targets go directly under FreeModeData, not under Village: Skeleton0,
		// Archer1, Villager2, Enemy_Dragon3 at y 115 and z 76, Skeleton4, Archer5 and Villager6.
		for (int j = 0; j < Survival.Length; j++) Target (Survival [j], free, j);
	}

	// A target of a kind, the j-th in a row ahead of the dragon (enemy dragons up at its hovering height):
	// tag, health, animator, attack range, grab triggers.
	static void Target (char kind, GameObject level, int j)
	{
		// Maps the kind letter to an object name and tag; any letter other than P, M, A or N
		// becomes an enemy dragon, and M alternates by j, even for Skeleton and odd for
		// Red_monster.
		var (name, tag) = kind switch {
			'P' => ("WoodenBox", "WoodenBox"), 'M' => (j % 2 == 0 ? "Skeleton" : "Red_monster", "Monster"), 'A' => ("Archer", "Archer"),
			'N' => ("Villager", "NormalHuman"), _ => ("Enemy_Dragon", "AIDragon") };
		// The name gets the row index, as in Archer1; z is 40 + 12j, so j 3 sits at z 76, and
		// dragons are raised to y 115.
		GameObject t = Go (name + j, level, tag, new Vector3 (0, kind == 'D' ? 115 : 0, 40 + 12 * j));
		// The box is 4 on each side and centred at y 2, so its base rests on the target's origin;
		// the other kinds get a sphere of radius 2 (4 for dragons), also centred at y 2.
		if (kind == 'P') Box (t, new Vector3 (4, 4, 4)).center = new Vector3 (0, 2, 0);
		else Sphere (t, kind == 'D' ? 4 : 2, false).center = new Vector3 (0, 2, 0);
		// Every target, wooden boxes included, gets a health component.
		t.AddComponent<EnemyHealthController> ();
		Go ("TargetIcon", t, "TargetIcon", new Vector3 (0, 6, 0));
		// Boxes stop here, with no animator, AI or detection.
		if (kind == 'P') return;
		if (kind == 'D') {
			// FireballAfterEffect.hitEffect plays the Burn particle system below, which does not
			// start on its own.
			t.AddComponent<FireballAfterEffect> ();
			Go ("Burn", t).AddComponent<ParticleSystem> ().playOnAwake = false;
		} else {
			var animator = t.AddComponent<Animator> ();
			animator.AddState ("Walk", new Walk1 ());
			animator.AddState ("Run", new Run1 ());
			animator.AddState ("Attack", new enemyAttack ());
		}
		// Only monsters and villagers get an AIRig; archers and enemy dragons get none.
		if (kind == 'M' || kind == 'N') Go ("AI", t).AddComponent<AIRig> ();
		// Every kind except villagers gets a radius-15 trigger on layer 2 carrying
		// PlayerDetection, the component that EnemyHealthController.Die disables.
		if (kind != 'N') {
			GameObject detection = Go ("Detection", t, layer: 2);
			Sphere (detection, 15, true);
			detection.AddComponent<PlayerDetection> ();
			return;
		}
		// Villagers instead get MovementAI, a radius-4 RayTrigger and a DragonPickUpTrigger child
		// that has no collider, both 2 up.
		t.AddComponent<MovementAI> ();
		Sphere (Go ("RayTrigger", t, "RayTrigger"), 4, true).center = new Vector3 (0, 2, 0);
		Go ("DragonPickUpTrigger", t, "DragonPickUpTrigger", new Vector3 (0, 2, 0));
	}

	/// <summary>
	/// Every object is made here. The defaults give an active, untagged root on layer 0 at the
	/// origin. With a parent, worldPositionStays false makes at the offset from that parent;
	/// without one, at is the world position.
	/// </summary>
	static GameObject Go (string name, GameObject parent = null, string tag = "Untagged", Vector3 at = default (Vector3), bool active = true, int layer = 0)
	{
		var g = new GameObject (name) { tag = tag, layer = layer };
		if (parent) g.transform.SetParent (parent.transform, false);
		g.transform.localPosition = at;
		// Activation is set last, after parenting and positioning.
		g.SetActive (active);
		return g;
	}

	static BoxCollider Box (GameObject g, Vector3 size) { var c = g.AddComponent<BoxCollider> (); c.size = size; return c; }
	static SphereCollider Sphere (GameObject g, float radius, bool trigger) { var c = g.AddComponent<SphereCollider> (); c.radius = radius; c.isTrigger = trigger; return c; }
	static Text Label (GameObject parent, string name, string text) { var t = Go (name, parent).AddComponent<Text> (); t.text = text; return t; }
	static Image Fill (GameObject parent, string name) { var i = Go (name, parent).AddComponent<Image> (); i.fillAmount = 1; return i; }

	/// <summary>
	/// Returns the GameObject rather than the Button, so callers can hide or store it; each method
	/// name becomes a persistent onClick call on target.
	/// </summary>
	static GameObject Button (GameObject parent, string name, Object target, params string[] methods)
	{
		GameObject g = Go (name, parent);
		var b = g.AddComponent<UnityEngine.UI.Button> ();
		foreach (string m in methods) b.onClick.AddPersistentCall (target, m);
		return g;
	}

	// A hidden popup: an image and its line of text.
	static GameObject Popup (GameObject parent, string name, string text)
	{
		// Starts inactive until the scripts show it.
		GameObject g = Go (name, parent, active: false);
		g.AddComponent<Image> ();
		Label (g, "Text", text);
		return g;
	}

	// Stands in for the fly attack clip, whose ThrowHuman event comes once the dragon has closed in on the human.
	class FlyAttackClip : StateMachineBehaviour
	{
		/// <summary>
		/// Invoke calls ThrowHuman by name on DragonController 0.6 seconds after the state is
		/// entered.
		/// </summary>
		public override void OnStateEnter (Animator a, AnimatorStateInfo s, int l) { a.GetComponent<DragonController> ().Invoke ("ThrowHuman", 0.6f); }
	}

	// Stands in for the breath clips' curves, which play the land breath particles while a breath state runs.
	class Breath : StateMachineBehaviour
	{
		/// <summary>
		/// The only ParticleSystem under the dragon is the LandBreath child's, which has
		/// playOnAwake off, so only entering and leaving a breath state starts and stops it.
		/// </summary>
		public override void OnStateEnter (Animator a, AnimatorStateInfo s, int l) { a.GetComponentInChildren<ParticleSystem> ().Play (); }
		public override void OnStateExit (Animator a, AnimatorStateInfo s, int l) { a.GetComponentInChildren<ParticleSystem> ().Stop (); }
	}
}
