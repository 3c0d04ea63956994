// Stand-in for Unity's Camera: a perspective view from the transform's position and rotation over the Screen; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;

		public static Camera main {
			get {
				foreach (GameObject g in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = g.GetComponent<Camera> ();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		/// <summary>
		/// Unlike Unity, aspect cannot be set here. It always follows the Screen, and is 1 when the
		/// height is 0.
		/// </summary>
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1; } }
		float TanHalf { get { return (float)Math.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// The point on the near plane under the screen position, looking away from the camera.
		public Ray ScreenPointToRay (Vector3 p)
		{
			float x = p.x / Screen.width * 2 - 1, y = p.y / Screen.height * 2 - 1;
			if (orthographic) {
				Vector3 o = transform.position + transform.rotation * new Vector3 (x * orthographicSize * aspect, y * orthographicSize, nearClipPlane);
				return new Ray (o, transform.rotation * Vector3.forward);
			}
			Vector3 local = new Vector3 (x * TanHalf * aspect, y * TanHalf, 1);
			return new Ray (transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
		}
		public Vector3 WorldToScreenPoint (Vector3 world)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (world - transform.position);
			float w = orthographic ? orthographicSize : l.z * TanHalf;
			if (Math.Abs (w) < 1e-6f) w = 1e-6f;
			return new Vector3 ((l.x / (w * aspect) + 1) * 0.5f * Screen.width, (l.y / w + 1) * 0.5f * Screen.height, l.z);
		}
	}
}
