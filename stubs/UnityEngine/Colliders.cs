// Stand-in for Unity's colliders (sphere, box, capsule, mesh as a box) and CharacterController: simple world-space volumes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A collider's volume in world space: a segment with a radius (sphere, capsule) or an oriented box.
	internal struct Shape
	{
		public bool box;
		public Vector3 a, b, center, half; // segment ends a..b (sphere: a == b) or box center and half sizes
		public float r;
		public Quaternion rot;

		public Vector3 Local (Vector3 p) { return Quaternion.Inverse (rot) * (p - center); }
		public Vector3 ClosestOnBox (Vector3 p)
		{
			Vector3 l = Local (p);
			return center + rot * new Vector3 (Mathf.Clamp (l.x, -half.x, half.x), Mathf.Clamp (l.y, -half.y, half.y), Mathf.Clamp (l.z, -half.z, half.z));
		}
		public Vector3 ClosestOnSegment (Vector3 p)
		{
			Vector3 d = b - a; float l = d.sqrMagnitude;
			return l < 1e-12f ? a : a + d * Mathf.Clamp01 (Vector3.Dot (p - a, d) / l);
		}
		// Closest point of the solid to p (p itself when inside).
		public Vector3 Closest (Vector3 p)
		{
			if (box) return ClosestOnBox (p);
			Vector3 s = ClosestOnSegment (p), d = p - s;
			return d.magnitude <= r ? p : s + d.normalized * r;
		}
		public Bounds Bounds ()
		{
			if (!box) return new Bounds ((a + b) * 0.5f, Vector3.Max (a, b) - Vector3.Min (a, b) + Vector3.one * 2 * r);
			Vector3 e = Vector3.zero;
			foreach (Vector3 ax in new[] { Vector3.right, Vector3.up, Vector3.forward }) {
				Vector3 w = rot * ax * half [ax.x != 0 ? 0 : ax.y != 0 ? 1 : 2];
				e += new Vector3 (Math.Abs (w.x), Math.Abs (w.y), Math.Abs (w.z));
			}
			return new Bounds (center, e * 2);
		}
	}

	public class Collider : Component
	{
		internal bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }
		public Bounds bounds { get { return GetShape ().Bounds (); } }

		internal virtual Shape GetShape () { return Sphere (Vector3.zero, 0.5f); }
		internal float MaxScale { get { Vector3 s = transform.lossyScale; return Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z))); } }
		internal Shape Sphere (Vector3 center, float radius)
		{
			Vector3 c = transform.TransformPoint (center);
			return new Shape { a = c, b = c, center = c, r = radius * MaxScale, rot = Quaternion.identity };
		}
		internal Shape Capsule (Vector3 center, float radius, float height, int direction)
		{
			Vector3 s = transform.lossyScale, axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
			float along = Math.Abs (s [direction]), across = Math.Max (Math.Abs (s [(direction + 1) % 3]), Math.Abs (s [(direction + 2) % 3]));
			float r = radius * across, half = Math.Max (0, height * along * 0.5f - r);
			Vector3 c = transform.TransformPoint (center), d = transform.rotation * axis * half;
			return new Shape { a = c - d, b = c + d, center = c, r = r, rot = Quaternion.identity };
		}
		internal Shape Box (Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale;
			return new Shape { box = true, center = transform.TransformPoint (center), half = new Vector3 (Math.Abs (size.x * s.x), Math.Abs (size.y * s.y), Math.Abs (size.z * s.z)) * 0.5f, rot = transform.rotation };
		}
		internal bool Active { get { return enabledField && this && gameObject.activeInHierarchy; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Shape GetShape () { return Sphere (center, radius); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Shape GetShape () { return Box (center, size); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override Shape GetShape () { return Capsule (center, radius, height, direction); }
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public bool isGrounded;
		public Vector3 velocity;
		public CollisionFlags collisionFlags;
		internal override Shape GetShape () { return Capsule (center, radius, height, 1); }

		// Moves by motion, then out of every solid collider it ends up in.
		public CollisionFlags Move (Vector3 motion)
		{
			Vector3 start = transform.position;
			// The controller jumps straight to the target and is then pushed out of overlaps.
			// Unity's CharacterController instead sweeps its capsule along the motion and slides
			// along what it hits, so a fast move that passes through a thin collider is stopped in
			// Unity but not here.
			transform.position = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			Shape me = GetShape ();
			foreach (Collider c in Physics.Active ()) {
				if (c == this || c.isTrigger || c.transform.IsChildOf (transform) || Physics.Ignored (this, c)) continue;
				Vector3 n; float depth;
				if (!Physics.Penetration (me, c.GetShape (), out n, out depth)) continue;
				transform.position += n * depth;
				me = GetShape ();
				flags |= n.y > 0.7f ? CollisionFlags.Below : n.y < -0.7f ? CollisionFlags.Above : CollisionFlags.Sides;
			}
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}
}
