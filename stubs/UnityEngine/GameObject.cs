// Stand-in for Unity's GameObject: name, tag, layer, active state, components, SendMessage and the static Find functions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfField = true, keep, inScene;
		Transform tr;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, false) { }
		internal GameObject (string name, bool rect)
		{
			this.name = name;
			tr = rect ? new RectTransform () : new Transform ();
			Attach (tr);
			inScene = Engine.building == 0;
			if (inScene) Engine.objects.Add (this);
		}

		internal void Attach (Component c) { c.go = this; components.Add (c); }
		internal void SetRect () { if (tr is RectTransform) return; var r = new RectTransform (); r.CopyFrom (tr); components [components.IndexOf (tr)] = r; r.go = this; tr = r; }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value)
		{
			if (activeSelfField == value || destroyed) return;
			activeSelfField = value;
			Engine.Sync (this);
		}
		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			if (type == typeof (RectTransform)) { SetRect (); return tr; }
			if (type == typeof (Transform)) return tr;
			var c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (c is UI.Graphic || c is UI.Selectable || c is Canvas || c is CanvasGroup) SetRect ();
			Engine.Sync (this);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }
		public Component GetComponent (string type) { return components.FirstOrDefault (c => c.GetType ().Name == type && !c.destroyed); }
		public T[] GetComponents<T> () { return components.Where (c => c is T && !c.destroyed).Cast<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return Tree (includeInactive).SelectMany (g => g.GetComponents<T> ()).ToArray (); }
		public T GetComponentInParent<T> () { return GetComponentsInParent<T> ().FirstOrDefault (); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false)
		{
			var list = new List<T> ();
			for (Transform t = tr; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange (t.gameObject.GetComponents<T> ());
			return list.ToArray ();
		}
		internal IEnumerable<GameObject> Tree (bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in tr.children.ToArray ())
				foreach (GameObject g in c.gameObject.Tree (includeInactive)) yield return g;
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && c) found |= Engine.Call (c, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> Active () { return Engine.objects.ToArray ().Where (g => g.activeInHierarchy); }
		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.TrimStart ('/').Split (new[] { '/' }, 2);
				foreach (GameObject r in Active ().Where (g => g.tr.parent == null && g.name == parts [0])) {
					Transform t = r.tr.Find (parts [1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Active ().FirstOrDefault (g => g.name == name);
		}
		/// <summary>
		/// A tag that no active object carries gives null, and so does a tag that is not defined,
		/// unlike Unity, which throws for a tag missing from its tag list.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Active ().FirstOrDefault (g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Active ().Where (g => g.tag == tag).ToArray (); }
	}
}
