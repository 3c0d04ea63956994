// Stand-in for Unity's Time, Debug, Application, Screen, Sprite and Texture: plain statics that log to Host.Log.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Fakes Unity's clock, logging, level loading and screen as plain statics; LoadLevelAsync only
	/// queues Load in Engine.pendingLoad, and Load destroys unkept roots, runs the registered scene
	/// builder and then syncs the new roots.
	/// </summary>
	public static class Time
	{
		internal static float frameDelta;
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		internal static float levelLoadTime;
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : frameDelta; } }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset () { frameDelta = time = fixedTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Log.Add (message == null ? "Null" : message.ToString ()); }
		public static void LogError (object message) { Host.Log.Add ("ERROR: " + message); }
		public static void LogException (Exception e) { Engine.LogException (e); }
	}

	public enum ThreadPriority { Low, BelowNormal }

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		internal static int loads;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;

		public static void LoadLevel (int index) { LoadLevelAsync (index); }
		public static void LoadLevel (string name) { LoadLevelAsync (name); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			int index = Host.scenes.Where (s => s.Value.Key == name).Select (s => s.Key).DefaultIfEmpty (-1).First ();
			if (index < 0) { Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return new AsyncOperation { isDone = true }; }
			return LoadLevelAsync (index);
		}
		public static AsyncOperation LoadLevelAsync (int index)
		{
			var op = new AsyncOperation ();
			if (!Host.scenes.ContainsKey (index)) { Debug.LogError ("Level " + index + " couldn't be loaded because it has not been added to the build settings."); op.isDone = true; return op; }
			Engine.pendingLoad = () => { Load (index); op.isDone = true; };
			return op;
		}

		// Destroys every root not kept by DontDestroyOnLoad, then builds the registered scene.
		internal static void Load (int index)
		{
			foreach (GameObject g in Engine.objects.ToArray ())
				if (g.transform.parent == null && !g.keep) Engine.DestroyNow (g);
			var scene = Host.scenes [index];
			loadedLevel = index;
			loads++;
			loadedLevelName = scene.Key;
			Time.levelLoadTime = Time.time;
			Engine.deferred++;
			try { scene.Value (); } catch (Exception e) { Engine.LogException (e); } finally { Engine.deferred--; }
			foreach (GameObject g in Engine.objects.ToArray ())
				if (g.transform.parent == null) Engine.Sync (g);
		}

		/// <summary>
		/// Only logs the URL in this stub, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL (string url) { Host.Log.Add ("open url: " + url); }
		public static void Quit () { Host.Log.Add ("quit"); Host.quit = true; PlayerPrefs.Save (); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the actual display size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}
}
