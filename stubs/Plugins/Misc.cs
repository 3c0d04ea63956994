// Stand-in for small plug-ins: Standard Assets' CrossPlatformInputManager (reads and sets Input's axes) and MotionBlur, and namespaces imported but unused.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis (string name) { return Input.GetAxis (name); }
		public static void SetAxis (string name, float value) { Input.SetAxis (name, value); }
	}
}

// Image effect: no picture here, only its settings.
public class MotionBlur : MonoBehaviour
{
}

namespace Pathfinding { class Marker { } }
namespace Prime31 { class Marker { } }
namespace Belreno { class Marker { } }
namespace UI { class Marker { } }
