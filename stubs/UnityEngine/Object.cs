// Stand-in for Unity's Object: names, Unity's fake null, Destroy, DontDestroyOnLoad, Instantiate (deep copy), FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objName;
		public HideFlags hideFlags;
		public virtual string name { get { return objName; } set { objName = value; } }
		internal virtual bool IsGone { get { return destroyed; } }

		static bool IsNull (Object o) { return (object)o == null || o.IsGone; }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public static bool operator == (Object a, Object b) { bool an = IsNull (a), bn = IsNull (b); return an || bn ? an && bn : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o) || (o == null && IsGone); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (IsNull (obj)) return;
			Engine.destroyQueue.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType (typeof (T)).Cast<T> ().ToArray (); }
		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }
		public static Object[] FindObjectsOfType (Type type)
		{
			var list = new List<Object> ();
			foreach (GameObject go in Engine.objects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType (go)) list.Add (go);
				foreach (Component c in go.components) if (type.IsInstanceOfType (c) && c) list.Add (c);
			}
			return list.ToArray ();
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Clone (original, null, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone (original, position, rotation, null); }
		public static Object Instantiate (Object original) { return Clone (original, null, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone (original, position, rotation, null); }

		// Copies the whole hierarchy; references to objects inside it are pointed at their copies.
		static Object Clone (Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (IsNull (original)) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				// A plain asset such as a ScriptableObject is copied shallowly, so its lists,
				// arrays and class fields stay shared with the original, whereas Unity copies the
				// serialized data of such an asset.
				Object o = (Object)original.MemberwiseClone ();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object> ();
			var pairs = new List<KeyValuePair<Component, Component>> ();
			GameObject copy;
			Engine.deferred++;
			try {
				copy = CopyTree (src, map, pairs);
				Func<Object, Object> remap = o => o != null && map.TryGetValue (o, out Object c) ? c : o;
				foreach (var p in pairs) {
					if (p.Key is Transform) continue;
					if (p.Key.GetType ().Assembly == typeof (Object).Assembly) {
						foreach (FieldInfo f in AllFields (p.Value.GetType ()))
							if (!Engine.baseTypes.Contains (f.DeclaringType)) f.SetValue (p.Value, CopyValue (f.GetValue (p.Key), remap, f.FieldType));
					} else {
						foreach (FieldInfo f in AllFields (p.Value.GetType ()))
							if (Serialized (f)) f.SetValue (p.Value, CopyValue (f.GetValue (p.Key), remap, f.FieldType));
					}
					p.Value.OnCloned (remap);
				}
				copy.name = src.name + "(Clone)";
				if (parent != null) copy.transform.SetParent (parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			} finally { Engine.deferred--; }
			Engine.Sync (copy);
			return original is GameObject ? copy : map [original];
		}

		static GameObject CopyTree (GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject (src.name, src.transform is RectTransform);
			go.tag = src.tag; go.layer = src.layer; go.activeSelfField = src.activeSelf;
			map [src] = go;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map [st] = t;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component n = c.GetType ().Assembly == typeof (Object).Assembly ? (Component)c.MemberwiseClone () : (Component)Activator.CreateInstance (c.GetType (), true);
				if (n is Behaviour) { ((Behaviour)n).enabledField = ((Behaviour)c).enabledField; ((Behaviour)n).ResetState (); }
				n.destroyed = false;
				go.Attach (n);
				map [c] = n;
				pairs.Add (new KeyValuePair<Component, Component> (c, n));
			}
			foreach (Transform child in st.children.ToArray ())
				CopyTree (child.gameObject, map, pairs).transform.SetParent (t, false);
			return go;
		}

		internal static IEnumerable<FieldInfo> AllFields (Type t)
		{
			for (; t != null && t != typeof (object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool Ser (Type t) { return t.IsDefined (typeof (SerializableAttribute), false); }
		static bool NotSer (FieldInfo f) { return f.IsDefined (typeof (NonSerializedAttribute), false); }
		static bool Serialized (FieldInfo f)
		{
			if (f.IsInitOnly || NotSer (f) || f.DeclaringType.Assembly == typeof (Object).Assembly) return false;
			if (!f.IsPublic && !f.IsDefined (typeof (SerializeField), true)) return false;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType () : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition () == typeof (List<>) ? f.FieldType.GetGenericArguments () [0] : f.FieldType;
			// Any struct counts as serialized here, while Unity keeps only its own structs and
			// those marked Serializable. A .NET collection type marked Serializable, such as
			// Dictionary, also passes this check, and CopyValue then gives the clone the same
			// instance, whereas Unity does not serialize such a field and leaves the clone's own
			// initial value.
			return t.IsPrimitive || t.IsEnum || t == typeof (string) || typeof (Object).IsAssignableFrom (t) || t.IsValueType || Ser (t) || typeof (Events.UnityEventBase).IsAssignableFrom (t);
		}

		internal static object CopyValue (object v, Func<Object, Object> remap, Type type)
		{
			if (v == null || v is string || v.GetType ().IsPrimitive || v.GetType ().IsEnum || v is Delegate) return v;
			if (v is Object) return remap ((Object)v);
			if (v is Array) {
				var a = (Array)v;
				var n = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue (CopyValue (a.GetValue (i), remap, null), i);
				return n;
			}
			if (v is IList && v.GetType ().IsGenericType) {
				var n = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object e in (IList)v) n.Add (CopyValue (e, remap, null));
				return n;
			}
			if (Ser (v.GetType ()) && !v.GetType ().IsValueType && v.GetType ().Assembly != typeof (object).Assembly && v.GetType ().GetConstructor (Type.EmptyTypes) != null) {
				object n = Activator.CreateInstance (v.GetType ());
				foreach (FieldInfo f in AllFields (v.GetType ())) if (!NotSer (f)) f.SetValue (n, CopyValue (f.GetValue (v), remap, f.FieldType));
				return n;
			}
			return v;
		}
	}

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
