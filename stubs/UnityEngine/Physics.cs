// Stand-in for Unity's physics: Rigidbody integration, touching pairs with trigger/collision messages, push-out, raycasts and overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity also has VelocityChange (2), which this stub leaves out. A value of 2 cast to
	/// ForceMode, or any other unnamed value, falls to the default branches below. Those add the
	/// force straight to the velocity, as VelocityChange does in Unity.
	/// </summary>
	public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		/// <summary>
		/// Unity also names FreezePositionX/Y/Z (2, 4, 8), FreezeRotationX/Y/Z (16, 32, 64),
		/// FreezePosition and FreezeAll. Only FreezeRotation is named here, but Step still honours
		/// the per-axis bits when they are given as raw values.
		/// </summary>
		FreezeRotation = 112
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	// What a collision message reports about the other collider.
	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public RigidbodyConstraints constraints;
		Vector3 force, torque;
		Vector3? movePosition;
		Quaternion? moveRotation;

		public bool freezeRotation {
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}
		/// <summary>
		/// Setting this moves the transform at once in this stub, while in Unity the transform
		/// follows only after the next physics step.
		/// </summary>
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce (Vector3 f, ForceMode mode = ForceMode.Force)
		{
			switch (mode) {
			case ForceMode.Force: force += f; break;
			case ForceMode.Acceleration: force += f * mass; break;
			case ForceMode.Impulse: velocity += f / mass; break;
			default: velocity += f; break;
			}
		}
		public void AddRelativeForce (Vector3 f, ForceMode mode = ForceMode.Force) { AddForce (transform.rotation * f, mode); }
		public void AddTorque (Vector3 t, ForceMode mode = ForceMode.Force)
		{
			switch (mode) {
			case ForceMode.Force: torque += t; break;
			case ForceMode.Acceleration: torque += t * Inertia (); break;
			case ForceMode.Impulse: angularVelocity += t / Inertia (); break;
			default: angularVelocity += t; break;
			}
		}
		public void AddTorque (float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque (new Vector3 (x, y, z), mode); }
		public void AddRelativeTorque (Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque (transform.rotation * t, mode); }
		public void AddRelativeTorque (float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque (new Vector3 (x, y, z), mode); }
		public void MovePosition (Vector3 p) { movePosition = p; }
		public void MoveRotation (Quaternion q) { moveRotation = q; }

		// Rotational inertia per axis: a solid of the attached solid colliders' size (1 for a body with none); triggers add none, as in Unity.
		float Inertia ()
		{
			float e = 0;
			foreach (Collider c in GetComponentsInChildren<Collider> ())
				if (c.attachedRigidbody == this && !c.isTrigger) e = Math.Max (e, c.bounds.extents.sqrMagnitude);
			return mass * (e > 0 ? Math.Max (0.01f, e * 2 / 9) : 1);
		}

		internal void Step (float dt)
		{
			if (movePosition.HasValue) transform.position = movePosition.Value;
			if (moveRotation.HasValue) transform.rotation = moveRotation.Value;
			movePosition = null; moveRotation = null;
			if (!isKinematic) {
				velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
				if (torque != Vector3.zero) angularVelocity += torque / Inertia () * dt;
				velocity *= Math.Max (0, 1 - drag * dt);
				angularVelocity *= Math.Max (0, 1 - angularDrag * dt);
				angularVelocity = Vector3.ClampMagnitude (angularVelocity, maxAngularVelocity);
				for (int i = 0; i < 3; i++) {
					if (((int)constraints & (2 << i)) != 0) velocity [i] = 0;
					if (((int)constraints & (16 << i)) != 0) angularVelocity [i] = 0;
				}
				transform.position += velocity * dt;
				float w = angularVelocity.magnitude;
				if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis (w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
			force = torque = Vector3.zero;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		public static bool queriesHitTriggers = true;
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool> ();

		public static void IgnoreCollision (Collider a, Collider b, bool ignore = true)
		{
			if (a == null || b == null) return;
			if (ignore) { ignored.Add ((a, b)); ignored.Add ((b, a)); } else { ignored.Remove ((a, b)); ignored.Remove ((b, a)); }
		}
		internal static bool Ignored (Collider a, Collider b) { return ignored.Contains ((a, b)); }
		internal static Collider[] Active () { return Object.FindObjectsOfType<Collider> ().Where (c => c.enabledField).ToArray (); }

		// One fixed step: move the bodies, find touching pairs, push bodies out of solids, then send the messages.
		internal static void Simulate (float dt)
		{
			foreach (Animator an in Object.FindObjectsOfType<Animator> ()) if (an.enabled) an.Tick ();
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody> ()) rb.Step (dt);
			ignored.RemoveWhere (p => !p.Item1 || !p.Item2);
			Collider[] all = Active ();
			var bodies = all.Select (c => c.attachedRigidbody).ToArray ();
			var shapes = all.Select (c => c.GetShape ()).ToArray ();
			var boxes = shapes.Select (s => s.Bounds ()).ToArray ();
			var now = new Dictionary<(Collider, Collider), bool> ();
			var sends = new List<Action> ();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					if (!boxes [i].Intersects (boxes [j])) continue;
					int x = i, y = j;
					if (touching.ContainsKey ((all [j], all [i]))) { x = j; y = i; } // keep a pair's order from step to step
					Collider a = all [x], b = all [y];
					Rigidbody ra = bodies [x], rb = bodies [y];
					if (ra != null && ra == rb || ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
					if (Ignored (a, b)) continue;
					if (ra != null && !ra.detectCollisions || rb != null && !rb.detectCollisions) continue;
					Vector3 n; float depth;
					if (!Penetration (shapes [x], shapes [y], out n, out depth)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
					if (!trigger && !da && !db) continue;
					if (!trigger) PushOut (da ? ra : null, db ? rb : null, n, depth);
					now [(a, b)] = trigger;
					bool was;
					string phase = touching.TryGetValue ((a, b), out was) && was == trigger ? "Stay" : "Enter";
					if (touching.ContainsKey ((a, b)) && was != trigger) Notify (sends, a, ra, b, rb, was, "Exit", n, shapes [y].Closest (shapes [x].center));
					Notify (sends, a, ra, b, rb, trigger, phase, n, shapes [y].Closest (shapes [x].center));
				}
			foreach (var p in touching)
				if (!now.ContainsKey (p.Key) && p.Key.Item1.Active && p.Key.Item2.Active)
					Notify (sends, p.Key.Item1, p.Key.Item1.attachedRigidbody, p.Key.Item2, p.Key.Item2.attachedRigidbody, p.Value, "Exit", Vector3.zero, p.Key.Item1.transform.position);
			touching = now;
			ParticleHits (all, bodies, shapes, boxes, sends);
			foreach (Action send in sends) send ();
		}

		static void PushOut (Rigidbody a, Rigidbody b, Vector3 n, float depth)
		{
			float share = a != null && b != null ? 0.5f : 1;
			if (a != null) { a.transform.position += n * depth * share; float v = Vector3.Dot (a.velocity, n); if (v < 0) a.velocity -= n * v; }
			if (b != null) { b.transform.position -= n * depth * share; float v = Vector3.Dot (b.velocity, n); if (v > 0) b.velocity -= n * v; }
		}

		// Queues the trigger or collision message of a pair for both sides (and their rigidbodies' objects).
		static void Notify (List<Action> sends, Collider a, Rigidbody ra, Collider b, Rigidbody rb, bool trigger, string phase, Vector3 n, Vector3 point)
		{
			Vector3 rel = (ra != null ? ra.velocity : Vector3.zero) - (rb != null ? rb.velocity : Vector3.zero);
			Side (sends, a, ra, trigger ? (object)b : Hit (b, rb, a, rel, n, point), trigger, phase);
			Side (sends, b, rb, trigger ? (object)a : Hit (a, ra, b, -rel, -n, point), trigger, phase);
		}
		static Collision Hit (Collider other, Rigidbody body, Collider self, Vector3 rel, Vector3 n, Vector3 point)
		{
			var cp = new ContactPoint { point = point, normal = n, thisCollider = self, otherCollider = other };
			return new Collision { collider = other, rigidbody = body, relativeVelocity = rel, contacts = new[] { cp } };
		}
		static void Side (List<Action> sends, Collider c, Rigidbody body, object arg, bool trigger, string phase)
		{
			string msg = (trigger ? "OnTrigger" : "OnCollision") + phase;
			GameObject g = c.gameObject, r = body != null ? body.gameObject : null;
			sends.Add (() => { if (g) g.SendMessage (msg, arg, SendMessageOptions.DontRequireReceiver); });
			if (r != null && r != g) sends.Add (() => { if (r) r.SendMessage (msg, arg, SendMessageOptions.DontRequireReceiver); });
		}

		// A playing particle system with a collider of its own hits the solid colliders touching that collider.
		static void ParticleHits (Collider[] all, Rigidbody[] bodies, Shape[] shapes, Bounds[] boxes, List<Action> sends)
		{
			for (int i = 0; i < all.Length; i++) {
				ParticleSystem ps = all [i].GetComponent<ParticleSystem> ();
				if (ps == null || !ps.isPlaying || !ps.enableEmission) continue;
				for (int j = 0; j < all.Length; j++) {
					if (j == i || all [j].isTrigger || all [j].gameObject == ps.gameObject || bodies [i] != null && bodies [i] == bodies [j]) continue;
					Vector3 n; float d;
					if (!boxes [i].Intersects (boxes [j]) || Ignored (all [i], all [j]) || !Penetration (shapes [i], shapes [j], out n, out d)) continue;
					GameObject p = ps.gameObject, o = all [j].gameObject;
					// Unity reports particle collisions from the particles themselves through the
					// collision module. Here a solid collider that overlaps the system's own
					// collider counts as a hit, and both messages are queued again on every step
					// while the overlap lasts.
					sends.Add (() => { if (p && o) p.SendMessage ("OnParticleCollision", o, SendMessageOptions.DontRequireReceiver); });
					sends.Add (() => { if (p && o) o.SendMessage ("OnParticleCollision", p, SendMessageOptions.DontRequireReceiver); });
				}
			}
		}

		// Whether two volumes overlap; n (unit) and depth move the first one out of the second.
		internal static bool Penetration (Shape a, Shape b, out Vector3 n, out float depth)
		{
			n = Vector3.up; depth = 0;
			if (a.box && !b.box) { bool hit = Penetration (b, a, out n, out depth); n = -n; return hit; }
			if (!a.box) {
				Vector3 p = a.ClosestOnSegment (b.center), q = p;
				for (int k = 0; k < 4; k++) { q = b.box ? b.ClosestOnBox (p) : b.ClosestOnSegment (p); p = a.ClosestOnSegment (q); }
				q = b.box ? b.ClosestOnBox (p) : b.ClosestOnSegment (p);
				float rb = b.box ? 0 : b.r, dist = (p - q).magnitude;
				if (dist >= a.r + rb) return false;
				if (dist > 1e-5f) { n = (p - q) / dist; depth = a.r + rb - dist; return true; }
				if (!b.box) { depth = a.r + rb; return true; }
				Vector3 l = b.Local (p); int ax = 0; float best = float.MaxValue;
				for (int k = 0; k < 3; k++) if (b.half [k] - Math.Abs (l [k]) < best) { best = b.half [k] - Math.Abs (l [k]); ax = k; }
				Vector3 axis = Vector3.zero; axis [ax] = l [ax] < 0 ? -1 : 1;
				n = b.rot * axis; depth = best + a.r;
				return true;
			}
			// two boxes: separating axes
			var axes = new List<Vector3> ();
			Vector3[] ua = { a.rot * Vector3.right, a.rot * Vector3.up, a.rot * Vector3.forward };
			Vector3[] ub = { b.rot * Vector3.right, b.rot * Vector3.up, b.rot * Vector3.forward };
			axes.AddRange (ua); axes.AddRange (ub);
			foreach (Vector3 x in ua) foreach (Vector3 y in ub) axes.Add (Vector3.Cross (x, y));
			Vector3 between = a.center - b.center;
			depth = float.MaxValue;
			foreach (Vector3 raw in axes) {
				if (raw.sqrMagnitude < 1e-8f) continue;
				Vector3 L = raw.normalized;
				float ra = 0, rb = 0;
				for (int k = 0; k < 3; k++) { ra += Math.Abs (a.half [k] * Vector3.Dot (ua [k], L)); rb += Math.Abs (b.half [k] * Vector3.Dot (ub [k], L)); }
				float s = Vector3.Dot (between, L), overlap = ra + rb - Math.Abs (s);
				if (overlap <= 0) return false;
				if (overlap < depth - 1e-5f) { depth = overlap; n = s < 0 ? -L : L; }
			}
			return true;
		}

		// Distance along the ray to the volume's surface; misses when the ray starts inside, as Unity's does.
		internal static bool RayHit (Collider c, Ray ray, float max, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			Shape s = c.GetShape ();
			float best = float.MaxValue; Vector3 normal = Vector3.zero;
			if (s.box) {
				Vector3 o = s.Local (ray.origin), d = Quaternion.Inverse (s.rot) * ray.direction;
				float tin = float.MinValue, tout = float.MaxValue; int ax = 0;
				for (int k = 0; k < 3; k++) {
					if (Math.Abs (d [k]) < 1e-9f) { if (Math.Abs (o [k]) > s.half [k]) return false; continue; }
					float t1 = (-s.half [k] - o [k]) / d [k], t2 = (s.half [k] - o [k]) / d [k];
					if (Math.Min (t1, t2) > tin) { tin = Math.Min (t1, t2); ax = k; }
					tout = Math.Min (tout, Math.Max (t1, t2));
				}
				if (tin < 0 || tin > tout) return false;
				Vector3 axis = Vector3.zero; axis [ax] = d [ax] > 0 ? -1 : 1;
				best = tin; normal = s.rot * axis;
			} else {
				float len = (s.b - s.a).magnitude;
				// Unity tests the exact capsule, but here the capsule is the union of up to 32
				// spheres along its segment, which lies inside the capsule. A hit can therefore
				// come out slightly farther than Unity's, or pass through a gap on a long thin
				// capsule.
				int count = Math.Min (32, (int)Math.Ceiling (len / Math.Max (1e-3f, s.r * 0.5f)) + 1);
				for (int k = 0; k < count; k++) {
					Vector3 center = count == 1 ? s.a : Vector3.Lerp (s.a, s.b, k / (float)(count - 1)), m = ray.origin - center;
					float bb = Vector3.Dot (m, ray.direction), cc = m.sqrMagnitude - s.r * s.r, disc = bb * bb - cc;
					if (cc <= 0 || disc < 0 || bb > 0) continue;
					float t = -bb - (float)Math.Sqrt (disc);
					if (t < best) { best = t; normal = (ray.GetPoint (t) - center).normalized; }
				}
			}
			if (best > max) return false;
			hit = new RaycastHit { point = ray.GetPoint (best), normal = normal, distance = best, collider = c };
			return true;
		}

		static bool InMask (Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }
		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit> ();
			foreach (Collider c in Active ()) {
				RaycastHit h;
				if ((queriesHitTriggers || !c.isTrigger) && InMask (c, layerMask) && RayHit (c, ray, maxDistance, out h)) hits.Add (h);
			}
			// Unity returns RaycastAll hits in no set order, while this stub sorts them nearest
			// first.
			return hits.OrderBy (h => h.distance).ToArray ();
		}
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll (ray, maxDistance, layerMask);
			hit = all.Length > 0 ? all [0] : new RaycastHit ();
			return all.Length > 0;
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast (new Ray (origin, direction), out hit, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = AllLayers)
		{
			return Active ().Where (c => (queriesHitTriggers || !c.isTrigger) && InMask (c, layerMask) && (c.GetShape ().Closest (position) - position).magnitude <= radius).ToArray ();
		}
	}
}
