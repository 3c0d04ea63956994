// Stand-in for Unity's Resources: Load(path) reads Resources/<path>.json (the prefab data format) into a prefab outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object> ();
		static Dictionary<string, Type> types = new Dictionary<string, Type> ();

		/// <summary>
		/// Unity loads any asset type from Resources folders and has typed overloads. This stub
		/// reads only a JSON prefab file under the application's base directory, and it returns
		/// null when the file is absent, as Unity does for an unknown path.
		/// </summary>
		public static Object Load (string path)
		{
			if (cache.TryGetValue (path, out Object o) && o) return o;
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists (file)) return null;
			var doc = JsonDocument.Parse (File.ReadAllText (file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var later = new List<Action> ();
			GameObject root;
			Engine.building++;
			try {
				root = Build (doc.RootElement, null, later);
				Prefab = root;
				foreach (Action a in later) a ();
			} finally { Engine.building--; Prefab = null; }
			return cache [path] = root;
		}

		static GameObject Prefab;

		internal static Type FindType (string name)
		{
			if (types.TryGetValue (name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type[] all;
				try { all = a.GetTypes (); } catch (ReflectionTypeLoadException e) { all = e.Types.Where (x => x != null).ToArray (); }
				t = all.FirstOrDefault (x => x.Name == name && typeof (Component).IsAssignableFrom (x));
				if (t != null) break;
			}
			if (t == null) throw new Exception ("Resources: no component type " + name);
			return types [name] = t;
		}

		static GameObject Build (JsonElement e, Transform parent, List<Action> later)
		{
			JsonElement comps = e.TryGetProperty ("components", out JsonElement c) ? c : default (JsonElement);
			bool rect = comps.ValueKind == JsonValueKind.Array && comps.EnumerateArray ().Any (x => {
				string n = x.GetProperty ("type").GetString ();
				return n == "RectTransform" || typeof (Graphic).IsAssignableFrom (FindType (n)) || typeof (Selectable).IsAssignableFrom (FindType (n)) || n == "Canvas" || n == "CanvasGroup";
			});
			var go = new GameObject (Str (e, "name", "GameObject"), rect);
			go.tag = Str (e, "tag", "Untagged");
			if (e.TryGetProperty ("active", out JsonElement act)) go.activeSelfField = act.GetBoolean ();
			if (e.TryGetProperty ("layer", out JsonElement layer)) go.layer = layer.GetInt32 ();
			Transform t = go.transform;
			if (parent != null) t.SetParent (parent, false);
			if (e.TryGetProperty ("position", out JsonElement p)) t.localPosition = (Vector3)Value (p, typeof (Vector3), null);
			if (e.TryGetProperty ("rotation", out JsonElement r)) t.localEulerAngles = (Vector3)Value (r, typeof (Vector3), null);
			if (e.TryGetProperty ("scale", out JsonElement s)) t.localScale = (Vector3)Value (s, typeof (Vector3), null);
			if (comps.ValueKind == JsonValueKind.Array)
				foreach (JsonElement ce in comps.EnumerateArray ()) {
					Component comp = go.AddComponent (FindType (ce.GetProperty ("type").GetString ()));
					if (ce.TryGetProperty ("anchoredPosition", out JsonElement ap)) ((RectTransform)go.transform).anchoredPosition = (Vector2)Value (ap, typeof (Vector2), null);
					if (ce.TryGetProperty ("enabled", out JsonElement en) && comp is Behaviour) ((Behaviour)comp).enabledField = en.GetBoolean ();
					later.Add (() => Fill (comp, ce));
				}
			if (e.TryGetProperty ("children", out JsonElement kids))
				foreach (JsonElement k in kids.EnumerateArray ()) Build (k, t, later);
			return go;
		}

		static string Str (JsonElement e, string key, string def) { return e.TryGetProperty (key, out JsonElement v) ? v.GetString () : def; }

		static void Fill (Component comp, JsonElement ce)
		{
			if (ce.TryGetProperty ("fields", out JsonElement fields))
				foreach (JsonProperty f in fields.EnumerateObject ()) Set (comp, f.Name, f.Value);
			if (ce.TryGetProperty ("onClick", out JsonElement calls) && comp is Button)
				foreach (JsonElement call in calls.EnumerateArray ()) {
					GameObject target = Ref (Str (call, "target", ""));
					string cn = Str (call, "component", null);
					Object o = cn == null ? (Object)target : target.GetComponent (cn);
					if (o == null) throw new Exception ("Resources: no " + cn + " on " + target.name);
					bool has = call.TryGetProperty ("arg", out JsonElement arg);
					((Button)comp).onClick.AddPersistentCall (o, call.GetProperty ("method").GetString (), has ? Value (arg, typeof (object), null) : null, has);
				}
		}

		// Sets a public or private field or property, found on the type or its bases.
		static void Set (object target, string name, JsonElement v)
		{
			for (Type t = target.GetType (); t != null; t = t.BaseType) {
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo f = t.GetField (name, all);
				if (f != null) { f.SetValue (target, Value (v, f.FieldType, f.GetValue (target))); return; }
				PropertyInfo p = t.GetProperty (name, all);
				if (p != null && p.CanWrite) { p.SetValue (target, Value (v, p.PropertyType, p.CanRead ? p.GetValue (target) : null)); return; }
			}
			throw new Exception ("Resources: no field " + name + " on " + target.GetType ().Name);
		}

		static GameObject Ref (string path)
		{
			if (path == "") return Prefab;
			Transform t = Prefab.transform.Find (path);
			if (t == null) throw new Exception ("Resources: no object " + path + " in " + Prefab.name);
			return t.gameObject;
		}

		static object Value (JsonElement v, Type type, object current)
		{
			switch (v.ValueKind) {
			case JsonValueKind.Null: return null;
			case JsonValueKind.True: case JsonValueKind.False: return v.GetBoolean ();
			case JsonValueKind.String:
				return type.IsEnum ? Enum.Parse (type, v.GetString ()) : v.GetString ();
			case JsonValueKind.Number:
				if (type == typeof (object)) return v.TryGetInt32 (out int i) ? (object)i : v.GetSingle ();
				return type.IsEnum ? Enum.ToObject (type, v.GetInt32 ()) : Convert.ChangeType (v.GetDouble (), type, System.Globalization.CultureInfo.InvariantCulture);
			case JsonValueKind.Array:
				float[] n = v.EnumerateArray ().Where (x => x.ValueKind == JsonValueKind.Number).Select (x => x.GetSingle ()).ToArray ();
				if (type == typeof (Vector2) || type == typeof (Vector3) || type == typeof (Vector4) || type == typeof (Color) || type == typeof (Quaternion)) return Vec (n, type);
				Type et = type.IsArray ? type.GetElementType () : type.IsGenericType ? type.GetGenericArguments () [0] : typeof (object);
				var items = v.EnumerateArray ().Select (x => Value (x, et, null)).ToArray ();
				if (type.IsArray) { var a = Array.CreateInstance (et, items.Length); Array.Copy (items, a, items.Length); return a; }
				var list = (IList)Activator.CreateInstance (type);
				foreach (object x in items) list.Add (x);
				return list;
			}
			if (v.TryGetProperty ("ref", out JsonElement r)) {
				GameObject go = Ref (r.GetString ());
				string cn = Str (v, "component", null);
				if (cn != null) return go.GetComponent (cn);
				if (type == typeof (Transform)) return go.transform;
				return typeof (Component).IsAssignableFrom (type) ? go.GetComponent (type) : go;
			}
			if (v.TryGetProperty ("sprite", out JsonElement sp)) return new Sprite (sp.GetString ());
			if (v.TryGetProperty ("vector", out JsonElement vec)) return Value (vec, type == typeof (object) ? typeof (Vector3) : type, null);
			object o = current ?? Activator.CreateInstance (type);
			foreach (JsonProperty p in v.EnumerateObject ()) Set (o, p.Name, p.Value);
			return o;
		}

		static object Vec (float[] n, Type type)
		{
			float x = n.ElementAtOrDefault (0), y = n.ElementAtOrDefault (1), z = n.ElementAtOrDefault (2), w = n.Length > 3 ? n [3] : 1;
			if (type == typeof (Vector2)) return new Vector2 (x, y);
			if (type == typeof (Vector3)) return new Vector3 (x, y, z);
			if (type == typeof (Vector4)) return new Vector4 (x, y, z, w);
			if (type == typeof (Quaternion)) return Quaternion.Euler (x, y, z);
			return new Color (x, y, z, w);
		}
	}
}
