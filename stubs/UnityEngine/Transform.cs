// Stand-in for Unity's Transform and RectTransform: a plain hierarchy with local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a parent-child hierarchy of local position, rotation and scale, and derives world
	/// position, rotation and scale by walking up the parent chain; SetParent relinks both child
	/// lists, can keep the world pose, and then calls Engine.Sync.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom (Transform t)
		{
			localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
			parentField = t.parentField; children = t.children;
			foreach (Transform c in children) c.parentField = this;
			if (parentField != null) parentField.children [parentField.children.IndexOf (t)] = this;
		}

		public Transform parent { get { return parentField; } set { SetParent (value, true); } }
		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			if (parentField != null) parentField.children.Remove (this);
			parentField = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3 (scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (go != null) Engine.Sync (go);
		}
		public Transform root { get { return parentField == null ? this : parentField.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
		public bool IsChildOf (Transform p) { for (Transform t = this; t != null; t = t.parentField) if (t == p) return true; return false; }
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild (string path) { return Find (path); }

		public Vector3 position {
			get { return parentField == null ? localPosition : parentField.TransformPoint (localPosition); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse (parentField.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale (parentField.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation (Vector3.up, value); } }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentField == null ? q : parentField.TransformPoint (q);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			if (parentField != null) p = parentField.InverseTransformPoint (p);
			Vector3 q = Quaternion.Inverse (localRotation) * (p - localPosition);
			return new Vector3 (q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void Translate (Vector3 v, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection (v) : v; }
		public void Translate (float x, float y, float z, Space relativeTo = Space.Self) { Translate (new Vector3 (x, y, z), relativeTo); }
		public void Rotate (Vector3 euler, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler (euler);
			if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) { Rotate (new Vector3 (x, y, z), relativeTo); }
		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }
		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation (d, worldUp);
		}
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Maps straight onto localPosition x and y in this stub, whereas Unity measures it from
		/// the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition {
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
