// Stand-in for Unity's Animator, StateMachineBehaviour and legacy Animation: parameters and named states, no clips.
// Builders give an Animator its states: AddState(name, behaviours), AddEvent(state, method) and SetExits(state, states it leaves for).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		internal StateMachineBehaviour Copy () { return (StateMachineBehaviour)MemberwiseClone (); }
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime, length, speed;
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		internal class State { public string name; public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour> (); public List<string> events = new List<string> (); public string[] exits; }

		public override bool enabled { get { return base.enabled; } set { base.enabled = value; if (value) Resume (); } }
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		internal Dictionary<string, object> parameters = new Dictionary<string, object> ();
		internal List<State> states = new List<State> ();
		State current;
		float stateTime;

		public void AddState (string name, params StateMachineBehaviour[] behaviours)
		{
			State s = Find (name);
			if (s == null) states.Add (s = new State { name = name });
			s.behaviours.AddRange (behaviours);
		}
		public void AddEvent (string stateName, string methodName)
		{
			AddState (stateName);
			Find (stateName).events.Add (methodName);
		}
		// The only states that one leaves for, as its transitions in Unity's controller (none: it stays); by default any.
		public void SetExits (string stateName, params string[] exits)
		{
			AddState (stateName);
			Find (stateName).exits = exits;
		}
		State Find (string name) { return states.FirstOrDefault (s => s.name == name); }
		public string currentStateName { get { return current != null ? current.name : null; } }

		T Get<T> (string name) { object v; return parameters.TryGetValue (name, out v) && v is T ? (T)v : default (T); }
		public bool GetBool (string name) { return Get<bool> (name); }
		public float GetFloat (string name) { return Get<float> (name); }
		public void SetFloat (string name, float value) { parameters [name] = value; }
		public void SetBool (string name, bool value)
		{
			parameters [name] = value;
			if (value) Enter (name);
		}
		public void SetTrigger (string name)
		{
			parameters [name] = true;
			if (Enter (name)) parameters [name] = false;
		}

		public bool HasState (int layerIndex, int stateID) { return layerIndex == 0 && states.Any (s => StringToHash (s.name) == stateID || StringToHash ("Base Layer." + s.name) == stateID); }
		public int GetLayerIndex (string layerName) { return layerName == "Base Layer" ? 0 : -1; }

		AnimatorStateInfo Info (State s) { return new AnimatorStateInfo { name = s != null ? s.name : "", normalizedTime = stateTime, length = 1, speed = speed }; }

		// Enters the named state (once, unless replayed): the old state's behaviours exit, the new one's enter, then its events are sent.
		bool Enter (string name, bool replay = false)
		{
			State s = Find (name);
			if (s == null || !isActiveAndEnabled || s == current && !replay) return false;
			if (!replay && current != null && current.exits != null && Array.IndexOf (current.exits, name) < 0) return false;
			State old = current;
			if (old != null) foreach (var b in old.behaviours.ToArray ()) Call (() => b.OnStateExit (this, Info (old), 0));
			current = s; stateTime = 0;
			foreach (var b in s.behaviours.ToArray ()) Call (() => b.OnStateEnter (this, Info (s), 0));
			foreach (string m in s.events.ToArray ()) gameObject.SendMessage (m, null, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		static void Call (Action a) { try { a (); } catch (Exception e) { Debug.LogException (e); } }

		// Set while disabled or inactive, a state's bool takes effect once the animator runs again.
		void Resume () { if (current == null) { State s = states.FirstOrDefault (x => GetBool (x.name)); if (s != null) Enter (s.name); } }

		// Once a frame for enabled animators: from Update if the host loop sends it, else from the frame's first physics step.
		void Update () { Tick (); }
		int lastFrame = -1;
		internal void Tick ()
		{
			if (lastFrame == Time.frameCount) return;
			lastFrame = Time.frameCount;
			Resume ();
			if (current == null) return;
			stateTime += Time.unscaledDeltaTime * Time.timeScale * speed;
			State s = current;
			foreach (var b in s.behaviours.ToArray ()) Call (() => b.OnStateUpdate (this, Info (s), 0));
		}

		protected internal override void OnCloned (Func<Object, Object> remap)
		{
			parameters = new Dictionary<string, object> (parameters);
			var map = states.ToDictionary (s => s, s => new State { name = s.name, behaviours = s.behaviours.Select (b => b.Copy ()).ToList (), events = new List<string> (s.events), exits = s.exits });
			states = states.Select (s => map [s]).ToList ();
			current = current != null ? map [current] : null;
		}

		public static int StringToHash (string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (char ch in name) {
				crc ^= (byte)ch;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}
	}
}
