// Stand-in for Unity's UnityEngine.Events: UnityEvent with runtime listeners and the persistent calls a prefab names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	// A call set in the prefab: a method by name on a target object, with an optional argument.
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object argument;
		public bool hasArgument;

		internal void Invoke (object[] eventArgs)
		{
			if (!target) return;
			// Picks the method of that name whose parameter count is closest to the argument
			// count; Unity binds a persistent call to one exact signature.
			MethodInfo m = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where (x => x.Name == methodName).OrderBy (x => Math.Abs (x.GetParameters ().Length - (hasArgument ? 1 : eventArgs.Length))).FirstOrDefault ();
			if (m == null) { Debug.LogError ("Missing method " + methodName + " on " + target); return; }
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = ps.Length == 0 ? null : hasArgument ? new[] { Convert (argument, ps [0].ParameterType) } : eventArgs.Take (ps.Length).ToArray ();
			try { m.Invoke (target, args); } catch (Exception e) { Engine.LogException (e); }
		}

		static object Convert (object v, Type t)
		{
			if (v == null || t.IsInstanceOfType (v)) return v;
			if (v is GameObject && typeof (Component).IsAssignableFrom (t)) return ((GameObject)v).GetComponent (t);
			if (v is Component && t == typeof (GameObject)) return ((Component)v).gameObject;
			return System.Convert.ChangeType (v, t, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		public List<PersistentCall> persistentCalls = new List<PersistentCall> ();
		[NonSerialized] internal List<Delegate> listeners = new List<Delegate> ();

		public void AddPersistentCall (Object target, string methodName, object argument = null, bool hasArgument = false)
		{
			persistentCalls.Add (new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = hasArgument });
		}
		protected void Fire (params object[] args)
		{
			foreach (PersistentCall c in persistentCalls.ToArray ()) c.Invoke (args);
			// Each exception is logged and the next listener still runs, whereas in Unity an
			// exception thrown by a listener propagates out of Invoke.
			foreach (Delegate d in listeners.ToArray ())
				try { d.DynamicInvoke (args); } catch (Exception e) { Engine.LogException (e); }
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void Invoke () { Fire (); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call) { listeners.Add (call); }
		public void Invoke (T0 arg0) { Fire (arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
}
