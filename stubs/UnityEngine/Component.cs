// Stand-in for Unity's Component, Behaviour and MonoBehaviour: component lookups, enabled, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		/// <summary>
		/// On a destroyed component this still returns its game object, where Unity throws a
		/// MissingReferenceException.
		/// </summary>
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		internal override bool IsGone { get { return destroyed || go == null || go.destroyed; } }
		protected internal virtual void OnCloned (Func<Object, Object> remap) { }

		public bool CompareTag (string t) { return go.tag == t; }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false) { return go.GetComponentsInParent<T> (includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true, awoken, onEnabled, startDone;
		public virtual bool enabled { get { return enabledField; } set { if (enabledField == value) return; enabledField = value; Engine.Sync (go); } }
		public bool isActiveAndEnabled { get { return enabledField && go.activeInHierarchy; } }
		internal virtual void ResetState () { awoken = onEnabled = startDone = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine> ();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation> ();
		internal override void ResetState () { base.ResetState (); routines = new List<Coroutine> (); invokes = new List<Engine.Invocation> (); }

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { invokes.Add (new Engine.Invocation { method = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.method == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!go.activeInHierarchy) { Debug.LogError ("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
			var co = new Coroutine { owner = this };
			co.stack.Push (routine);
			routines.Add (co);
			co.Step ();
			return co;
		}
		public void StopCoroutine (IEnumerator routine) { foreach (Coroutine c in routines.ToArray ()) if (c.stack.Contains (routine)) c.Stop (); }
		public void StopAllCoroutines () { foreach (Coroutine c in routines.ToArray ()) c.Stop (); }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Here isDone is a public field that any code may set; in Unity it is a read-only property
		/// that the engine sets when the operation finishes.
		/// </summary>
		public bool isDone;
	}

	// A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object wait;
		internal float until;
		internal bool done;

		internal void Stop () { done = true; owner.routines.Remove (this); }

		// Whether it may go on in this phase ("frame", "fixed", "end").
		internal bool Ready (string phase)
		{
			if (done) return false;
			if (wait is WaitForFixedUpdate) return phase == "fixed";
			if (wait is WaitForEndOfFrame) return phase == "end";
			if (phase != "frame") return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}

		internal void Step ()
		{
			while (!done) {
				IEnumerator e = stack.Peek ();
				bool more;
				try { more = e.MoveNext (); } catch (Exception ex) { Engine.LogException (ex); more = false; Stop (); return; }
				if (!more) {
					stack.Pop ();
					if (stack.Count == 0) { Stop (); return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { stack.Push ((IEnumerator)y); continue; }
				wait = y;
				if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}
}
