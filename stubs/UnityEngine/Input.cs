// Stand-in for Unity's Input: keys, mouse, touches, acceleration and named axes, all set by the host (Host commands or tests).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch
	{
		public int tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Mouse2, Menu = 319
	}

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode> (), held = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		internal static List<Touch> touchList = new List<Touch> ();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; private set; }

		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetMouseButton (int button) { return mouse [button]; }
		public static bool GetMouseButtonDown (int button) { return mouseDown [button]; }
		/// <summary>
		/// An axis that was never set reads as 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis name that is not set up.
		/// </summary>
		public static float GetAxis (string name) { return axes.TryGetValue (name, out float v) ? v : 0f; }
		public static Touch[] touches { get { return touchList.ToArray (); } }
		public static Touch GetTouch (int index) { return touchList [index]; }

		// Setters for the host and tests: a key is down for the next frame, up the frame after.
		public static void SetKeyDown (KeyCode key) { down.Add (key); held.Add (key); }
		public static void SetAxis (string name, float value) { axes [name] = value; }
		public static void SetAcceleration (Vector3 value) { acceleration = value; }

		internal static void EndFrame ()
		{
			up.Clear ();
			foreach (KeyCode k in down) { held.Remove (k); up.Add (k); }
			down.Clear ();
			for (int i = 0; i < 3; i++) mouseDown [i] = mouseUp [i] = false;
		}
		internal static void Reset ()
		{
			down.Clear (); held.Clear (); up.Clear (); axes.Clear (); touchList.Clear ();
			mouse = new bool[3]; mouseDown = new bool[3]; mouseUp = new bool[3];
			mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}

		// One frame of a pointer: mouse button 0 and touch 0 at p in the given phase.
		internal static void Pointer (Vector2 p, TouchPhase phase)
		{
			Vector2 last = touchList.Count > 0 ? touchList [0].position : p;
			touchList.Clear ();
			touchList.Add (new Touch { position = p, deltaPosition = p - last, phase = phase, tapCount = 1, deltaTime = Time.unscaledDeltaTime });
			mousePosition = new Vector3 (p.x, p.y, 0);
			mouseDown [0] = phase == TouchPhase.Began;
			mouseUp [0] = phase == TouchPhase.Ended;
			mouse [0] = phase != TouchPhase.Ended;
		}
		internal static void PointerDone () { touchList.Clear (); }
	}
}
