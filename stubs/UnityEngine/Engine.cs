// Stand-in for Unity's player loop: the scene's objects, messages by reflection, the frame, destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public string method; public float due, rate; }
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>> ();
		internal static int deferred, building;
		internal static bool inFixed;
		internal static float fixedAcc;
		internal static Action pendingLoad;
		internal static HashSet<Type> baseTypes = new HashSet<Type> { typeof (Object), typeof (Component), typeof (Behaviour), typeof (MonoBehaviour) };
		static Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo> ();

		internal static MethodInfo Find (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (cache.TryGetValue (key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null && t != typeof (MonoBehaviour); t = t.BaseType)
				m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (x => x.Name == name && x.GetParameters ().Length <= 1).OrderBy (x => x.GetParameters ().Length).FirstOrDefault ();
			return cache [key] = m;
		}

		// Calls a message on one component if it has it; errors are logged and the loop goes on.
		internal static bool Call (Component c, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Find (c.GetType (), name);
			if (m == null) return false;
			try {
				int n = m.GetParameters ().Length;
				object[] args = n == 0 ? null : new[] { withArg ? arg : null };
				if (m.ReturnType == typeof (System.Collections.IEnumerator) && c is MonoBehaviour) {
					var e = (System.Collections.IEnumerator)m.Invoke (c, args);
					if (e != null) ((MonoBehaviour)c).StartCoroutine (e);
				} else m.Invoke (c, args);
			} catch (Exception e) { LogException (e); }
			return true;
		}

		internal static void LogException (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Only the exception's type, message and first stack line are logged, where Unity's
			// console keeps the whole stack trace.
			string at = (e.StackTrace ?? "").Split ('\n').Select (l => l.Trim ()).FirstOrDefault () ?? "";
			Debug.LogError (e.GetType ().Name + ": " + e.Message + " " + at);
		}

		// Brings the behaviours under go to the state its activity asks for: Awake, OnEnable, OnDisable.
		internal static void Sync (GameObject root)
		{
			if (deferred > 0 || root == null || !root.inScene || root.destroyed) return;
			foreach (GameObject g in root.Tree (true).ToArray ())
				foreach (Component c in g.components.ToArray ()) {
					var b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					bool act = g.activeInHierarchy;
					if (act && !b.awoken) { b.awoken = true; Call (b, "Awake"); }
					bool on = g.activeInHierarchy && b.enabledField && !b.destroyed;
					if (on && !b.onEnabled) { b.onEnabled = true; Call (b, "OnEnable"); }
					else if (!on && b.onEnabled) { b.onEnabled = false; Call (b, "OnDisable"); }
					if (!g.activeInHierarchy) { b.StopAllCoroutines (); }
				}
		}

		internal static void DestroyNow (Object o)
		{
			if (o == null) return;
			var go = o as GameObject;
			if (go != null) {
				foreach (GameObject g in go.Tree (true).Reverse ().ToArray ())
					foreach (Component c in g.components.ToArray ()) Kill (c, false);
				foreach (GameObject g in go.Tree (true).ToArray ()) { g.destroyed = true; objects.Remove (g); }
				if (go.transform.parentField != null) go.transform.parentField.children.Remove (go.transform);
			} else if (o is Component && !(o is Transform)) Kill ((Component)o, true);
			else if (!(o is Transform)) o.destroyed = true;
		}

		static void Kill (Component c, bool remove)
		{
			var b = c as MonoBehaviour;
			if (b != null && !b.destroyed) {
				if (b.onEnabled) { b.onEnabled = false; Call (b, "OnDisable"); }
				if (b.awoken) Call (b, "OnDestroy");
				b.routines.Clear (); b.invokes.Clear ();
			}
			c.destroyed = true;
			if (remove) c.gameObject.components.Remove (c);
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (GameObject g in objects.ToArray ())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray ()) {
						var b = c as MonoBehaviour;
						if (b != null && !b.destroyed && g.activeInHierarchy) yield return b;
					}
		}

		static void Send (string message)
		{
			foreach (MonoBehaviour b in Live ())
				if (b.enabledField && b.startDone && b.awoken) Call (b, message);
		}

		static void Resume (string phase)
		{
			foreach (MonoBehaviour b in Live ())
				foreach (Coroutine co in b.routines.ToArray ())
					if (co.Ready (phase) && b.go.activeInHierarchy && !b.destroyed) co.Step ();
		}

		internal static void Frame (float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.frameDelta = dt * Time.timeScale;
			Time.time += Time.frameDelta;
			for (bool any = true; any;) {
				any = false;
				foreach (MonoBehaviour b in Live ())
					if (b.enabledField && b.awoken && !b.startDone) { b.startDone = true; any = true; Call (b, "Start"); }
			}
			fixedAcc += Time.frameDelta;
			// Nothing limits how many fixed steps a long frame catches up on, unlike Unity, which
			// caps the time a frame feeds to physics with Time.maximumDeltaTime.
			while (fixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0) {
				fixedAcc -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				inFixed = true;
				try {
					Send ("FixedUpdate");
					try { Physics.Simulate (Time.fixedDeltaTime); } catch (Exception e) { LogException (e); }
					Resume ("fixed");
				} finally { inFixed = false; }
			}
			Send ("Update");
			Resume ("frame");
			foreach (MonoBehaviour b in Live ())
				foreach (Invocation i in b.invokes.ToArray ())
					if (Time.time >= i.due && b.invokes.Contains (i)) {
						if (i.rate < 0) b.invokes.Remove (i); else i.due += Math.Max (i.rate, 0.001f);
						if (!Call (b, i.method)) Debug.LogError ("Trying to Invoke method: " + b.GetType ().Name + "." + i.method + " couldn't be called.");
					}
			Send ("LateUpdate");
			Resume ("end");
			EndOfFrame ();
			Input.EndFrame ();
		}

		internal static void EndOfFrame ()
		{
			foreach (var d in destroyQueue.ToArray ())
				if (Time.time >= d.Value) { destroyQueue.Remove (d); DestroyNow (d.Key); }
			Action load = pendingLoad;
			pendingLoad = null;
			if (load != null) load ();
		}
	}
}
