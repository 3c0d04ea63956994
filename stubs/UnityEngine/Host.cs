// Stand-in for the Unity player itself: scene registry, frames, the log, typed commands and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public static List<string> Log = new List<string> ();
		/// <summary>
		/// Every frame advances exactly this much time, never the wall-clock time a Unity player
		/// measures.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		public static Func<string> Status; // the game's own status line under the screen, set by the host program
		internal static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>> ();
		internal static bool quit;
		public static bool QuitRequested { get { return quit; } }

		public static void Reset (string prefsPath = null)
		{
			foreach (GameObject g in Engine.objects.Concat (Resources.cache.Values.OfType<GameObject> ()).ToArray ())
				foreach (GameObject t in g.Tree (true).ToArray ()) { t.destroyed = true; foreach (Component c in t.components) c.destroyed = true; }
			Engine.objects.Clear (); Engine.destroyQueue.Clear (); Resources.cache.Clear ();
			Engine.pendingLoad = null; Engine.fixedAcc = 0; Engine.deferred = Engine.building = 0;
			Log.Clear (); Input.Reset (); Time.Reset ();
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			quit = false;
			PlayerPrefs.Load (prefsPath);
		}

		public static void RegisterScene (string name, int index, Action build) { scenes [index] = new KeyValuePair<string, Action> (name, build); }
		public static void LoadScene (int index) { Application.LoadLevel (index); var load = Engine.pendingLoad; Engine.pendingLoad = null; if (load != null) load (); }

		public static void Frame () { Engine.Frame (FrameTime); }
		public static void Wait (float seconds) { for (float t = 0; t < seconds - 1e-4f && !quit; t += FrameTime) Frame (); }
		public static List<string> TakeLog () { var l = Log.ToList (); Log.Clear (); return l; }

		static IEnumerable<T> Live<T> () where T : Component
		{
			return Engine.objects.ToArray ().Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<T> ());
		}

		// The active, interactable controls of that name on shown canvases, oldest first.
		static IEnumerable<T> OnScreen<T> (string name) where T : Selectable
		{
			return Live<T> ().Where (x => x.name == name && x.IsInteractable () && x.GetComponentsInParent<Canvas> ().All (c => c.enabled));
		}

		// Presses the last created active, interactable Button of that name.
		public static bool Click (string name)
		{
			Button b = OnScreen<Button> (name).LastOrDefault ();
			if (b == null) return false;
			// The button is chosen by name alone, not by a raycast at a pointer position as in
			// Unity, so a covered button still gets pressed.
			b.Press ();
			return true;
		}

		// Sets the last created active Scrollbar or Slider of that name as a drag on it would: its onValueChanged fires.
		public static bool Bar (string name, float value)
		{
			Selectable bar = OnScreen<Selectable> (name).LastOrDefault (x => x is Scrollbar || x is Slider);
			if (bar is Scrollbar) ((Scrollbar)bar).value = value;
			else if (bar is Slider) ((Slider)bar).value = value;
			else return false;
			return true;
		}

		// A tap: pointer down for one frame, up the next.
		public static void Tap (float x, float y)
		{
			Input.Pointer (new Vector2 (x, y), TouchPhase.Began); Frame ();
			Input.Pointer (new Vector2 (x, y), TouchPhase.Ended); Frame ();
			Input.PointerDone ();
		}

		// A drag: down at the start, moved over 10 frames, held there for hold seconds, up at the end.
		public static void Drag (float x, float y, float x2, float y2, float hold = 0)
		{
			Vector2 a = new Vector2 (x, y), b = new Vector2 (x2, y2);
			Input.Pointer (a, TouchPhase.Began); Frame ();
			for (int i = 1; i <= 10; i++) { Input.Pointer (Vector2.Lerp (a, b, i / 10f), TouchPhase.Moved); Frame (); }
			for (float t = 0; t < hold - 1e-4f; t += FrameTime) { Input.Pointer (b, TouchPhase.Stationary); Frame (); }
			Input.Pointer (b, TouchPhase.Ended); Frame ();
			Input.PointerDone ();
		}

		public static string Command (string line)
		{
			string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Func<int, float> f = i => float.Parse (w [i], CultureInfo.InvariantCulture);
			int level = Application.loads;
			try {
				switch (w.Length == 0 ? "show" : w [0].ToLowerInvariant ()) {
				case "click": if (!Click (string.Join (" ", w.Skip (1)))) Log.Add ("no button " + string.Join (" ", w.Skip (1))); Frame (); break;
				case "key": Input.SetKeyDown ((KeyCode)Enum.Parse (typeof (KeyCode), w [1], true)); Frame (); break;
				case "tap": Tap (f (1), f (2)); break;
				case "drag": Drag (f (1), f (2), f (3), f (4), w.Length > 5 ? f (5) : 0); break;
				case "bar": if (!Bar (w [1], f (2))) Log.Add ("no bar " + w [1]); Frame (); break;
				case "axis": Input.SetAxis (w [1], f (2)); Frame (); break;
				case "tilt": Input.SetAcceleration (new Vector3 (f (1), Input.acceleration.y, Input.acceleration.z)); Frame (); break;
				case "wait": Wait (f (1)); break;
				case "show": break;
				case "quit": quit = true; PlayerPrefs.Save (); break;
				default: Log.Add ("commands: click NAME, key K, tap X Y, drag X Y X2 Y2 [HOLD], bar NAME V, axis NAME V, tilt X, wait SECONDS, show, quit"); break;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Log.Add ("bad command: " + line);
			}
			if (level != Application.loads) Frame (); // a scene loaded at the end of the last frame: its Starts run, as before Unity draws it
			var sb = new StringBuilder ();
			foreach (string l in TakeLog ()) sb.AppendLine (l);
			sb.Append (ScreenText ());
			return sb.ToString ();
		}

		// What a player would see: each active canvas's buttons, texts and image fills.
		public static string ScreenText ()
		{
			var sb = new StringBuilder ();
			foreach (Canvas c in Live<Canvas> ().Where (c => c.enabled)) {
				var group = c.GetComponent<CanvasGroup> ();
				sb.AppendLine ("[" + c.name + "]" + (group != null && group.alpha < 0.01f ? " (transparent)" : ""));
				foreach (GameObject g in c.gameObject.Tree (false)) {
					Canvas owner = g.GetComponentInParent<Canvas> ();
					if (owner != c) continue;
					bool hidden = g.GetComponentsInParent<CanvasGroup> ().Any (cg => cg.gameObject != c.gameObject && cg.enabled && cg.alpha < 0.01f);
					foreach (Component x in g.components) {
						var gr = x as Graphic;
						string faded = gr != null && (hidden || gr.Alpha * gr.color.a < 0.01f) ? " (faded)" : "";
						if (x is Button) sb.AppendLine ("  button " + g.name + (((Button)x).IsInteractable () ? "" : " (not interactable)"));
						else if (x is Text && gr.enabled) sb.AppendLine ("  text " + g.name + ": " + ((Text)x).text.Replace ("\n", " / ") + faded);
						else if (x is Image && gr.enabled && ((Image)x).fillSet && ((Image)x).fillAmount > 0) sb.AppendLine ("  fill " + g.name + ": " + ((Image)x).fillAmount.ToString ("0.##", CultureInfo.InvariantCulture) + faded);
						else if (x is Scrollbar || x is Slider) sb.AppendLine ("  bar " + g.name + ": " + (x is Scrollbar ? ((Scrollbar)x).value : ((Slider)x).value).ToString ("0.##", CultureInfo.InvariantCulture));
					}
				}
			}
			if (Status != null) sb.AppendLine (Status ());
			return sb.ToString ();
		}

		// The loop: runs the first frame and prints it, then runs each typed command; ends at quit, Application.Quit or end of input.
		public static void Run (TextReader input, TextWriter output)
		{
			Frame ();
			output.Write (Command ("show"));
			string line;
			while (!quit && (line = input.ReadLine ()) != null) {
				output.WriteLine ("> " + line);
				output.Write (Command (line));
			}
			PlayerPrefs.Save ();
		}
	}
}
