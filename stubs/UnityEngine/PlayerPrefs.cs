// Stand-in for Unity's PlayerPrefs: ints, floats and strings kept in a JSON file (path set by Host.Reset), written by Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new (); public Dictionary<string, float> floats { get; set; } = new (); public Dictionary<string, string> strings { get; set; } = new (); }
		static string path = "playerprefs.json";
		static Store s = Read ();

		internal static void Load (string file)
		{
			path = file ?? "playerprefs.json";
			s = Read ();
		}
		static Store Read () { return File.Exists (path) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (path)) ?? new Store () : new Store (); }
		/// <summary>
		/// Unity also writes prefs to disk when the application quits on its own; here they reach
		/// the file only when Save is called.
		/// </summary>
		public static void Save () { File.WriteAllText (path, JsonSerializer.Serialize (s)); }

		public static int GetInt (string key, int defaultValue = 0) { return s.ints.TryGetValue (key, out int v) ? v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return s.strings.TryGetValue (key, out string v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { DeleteKey (key); s.ints [key] = value; }
		public static void SetString (string key, string value) { DeleteKey (key); s.strings [key] = value; }
		public static bool HasKey (string key) { return s.ints.ContainsKey (key) || s.floats.ContainsKey (key) || s.strings.ContainsKey (key); }
		public static void DeleteKey (string key) { s.ints.Remove (key); s.floats.Remove (key); s.strings.Remove (key); }
	}
}
