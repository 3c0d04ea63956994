// Stand-in for the RAIN AI plug-in: an AIRig whose AI has an on/off switch, named sensors and a working memory; nothing thinks.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public AI AI = new AI ();
		protected internal override void OnCloned (System.Func<Object, Object> remap) { AI = AI.Copy (); }
	}

	public class AI
	{
		public bool IsActive = true;
		public RAIN.Perception.BasicSenses Senses = new RAIN.Perception.BasicSenses ();
		public RAIN.Memory.BasicMemory WorkingMemory = new RAIN.Memory.BasicMemory ();
		internal AI Copy () { return new AI { IsActive = IsActive, Senses = Senses.Copy (), WorkingMemory = WorkingMemory.Copy () }; }
	}
}

namespace RAIN.Perception
{
	public class BasicSenses
	{
		internal Dictionary<string, Sensors.RAINSensor> sensors = new Dictionary<string, Sensors.RAINSensor> ();
		// The rig's sensor of that name (a rig gets the sensors asked for).
		public Sensors.RAINSensor GetSensor (string name)
		{
			Sensors.RAINSensor s;
			if (!sensors.TryGetValue (name, out s)) sensors [name] = s = new Sensors.RAINSensor { SensorName = name };
			return s;
		}
		internal BasicSenses Copy ()
		{
			var c = new BasicSenses ();
			foreach (var p in sensors) c.sensors [p.Key] = new Sensors.RAINSensor { SensorName = p.Key, IsActive = p.Value.IsActive };
			return c;
		}
	}
}

namespace RAIN.Perception.Sensors
{
	public class RAINSensor { public string SensorName; public bool IsActive = true; }
}

namespace RAIN.Memory
{
	public class BasicMemory
	{
		internal Dictionary<string, object> items = new Dictionary<string, object> ();
		public void SetItem<T> (string name, T value) { items [name] = value; }
		public T GetItem<T> (string name) { object v; return items.TryGetValue (name, out v) && v is T ? (T)v : default (T); }
		internal BasicMemory Copy () { return new BasicMemory { items = new Dictionary<string, object> (items) }; }
	}
}

// Namespaces the game's files import and use nothing from.
namespace RAIN.Action { class Marker { } }
namespace RAIN.Animation { class Marker { } }
namespace RAIN.Entities { class Marker { } }
namespace RAIN.Minds { class Marker { } }
namespace RAIN.Motion { class Marker { } }
namespace RAIN.Navigation { class Marker { } }
namespace RAIN.Navigation.Graph { class Marker { } }
namespace RAIN.Navigation.NavMesh { class Marker { } }
namespace RAIN.Navigation.Targets { class Marker { } }
namespace RAIN.Representation { class Marker { } }
namespace RAIN.Serialization { class Marker { } }
namespace RAIN.Utility { class Marker { } }
