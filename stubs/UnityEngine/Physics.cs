// Stand-in for the Unity engine (not Unity): plain physics. Boxes turned with their transforms,
// rays against them, bodies that move each fixed step with no gravity and no collision response,
// and enter events when a body's box starts to overlap another box.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool isKinematic, freezeRotation;
		internal Vector3 force;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce (Vector3 f) { force += f; }
		public void MoveRotation (Quaternion rot) { transform.rotation = rot; }
	}

	public static class Physics
	{
		/// <summary>
		/// Simulate never reads this field, whereas Unity pulls every non-kinematic body that uses
		/// gravity by this value each step.
		/// </summary>
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static HashSet<long> touching = new HashSet<long> ();

		static List<BoxCollider> Boxes ()
		{
			return Engine.Active<BoxCollider> ().Where (b => b.enabled).ToList ();
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			// Trigger boxes are skipped and only BoxColliders are tested, whereas Unity's raycast
			// reports triggers by default (Physics.queriesHitTriggers) and hits every collider
			// shape.
			foreach (BoxCollider box in Boxes ().Where (b => !b.isTrigger)) {
				Quaternion inv = Quaternion.Inverse (box.transform.rotation);
				Vector3 o = inv * (origin - box.WorldCenter), d = inv * dir, h = box.size / 2;
				float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { Math.Abs (h.x), Math.Abs (h.y), Math.Abs (h.z) };
				float near = float.MinValue, far = float.MaxValue;
				int axis = 0;
				bool inside = true, miss = false;
				for (int i = 0; i < 3; i++) {
					inside &= Math.Abs (oa [i]) < ha [i];
					if (Math.Abs (da [i]) < 1e-7f) { miss |= Math.Abs (oa [i]) > ha [i]; continue; }
					float t1 = (-ha [i] - oa [i]) / da [i], t2 = (ha [i] - oa [i]) / da [i];
					if (Math.Min (t1, t2) > near) { near = Math.Min (t1, t2); axis = i; }
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (inside || miss || near > far || near < 0 || near >= best) continue;
				best = near;
				Vector3 n = Vector3.zero;
				if (axis == 0) n.x = -Math.Sign (da [0]); else if (axis == 1) n.y = -Math.Sign (da [1]); else n.z = -Math.Sign (da [2]);
				hitInfo = new RaycastHit { point = origin + dir * near, normal = box.transform.rotation * n, collider = box };
			}
			return hitInfo.collider != null;
		}

		internal static void Simulate (float dt)
		{
			var bodies = Engine.Active<Rigidbody> ();
			foreach (Rigidbody rb in bodies) {
				if (!rb.isKinematic) {
					rb.velocity += rb.force / rb.mass * dt;
					rb.velocity /= 1 + rb.drag * dt;
					rb.transform.position += rb.velocity * dt;
				}
				rb.force = Vector3.zero;
			}
			var now = new HashSet<long> ();
			List<BoxCollider> boxes = Boxes ();
			foreach (Rigidbody rb in bodies)
				foreach (BoxCollider a in rb.gameObject.components.OfType<BoxCollider> ().Where (b => b.enabled).ToList ())
					foreach (BoxCollider b in boxes) {
						long key = Math.Min (a.id, b.id) * (1L << 32) + Math.Max (a.id, b.id);
						if (b.gameObject == rb.gameObject || !a || !b || !Overlap (a, b) || !now.Add (key) || touching.Contains (key)) continue;
						if (a.isTrigger || b.isTrigger) {
							Engine.Send (a.gameObject, "OnTriggerEnter", b);
							Engine.Send (b.gameObject, "OnTriggerEnter", a);
						} else {
							Engine.Send (a.gameObject, "OnCollisionEnter", new Collision { collider = b });
							Engine.Send (b.gameObject, "OnCollisionEnter", new Collision { collider = a });
						}
					}
			touching = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
			Vector3[] ax = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
			Vector3[] bx = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
			var axes = new List<Vector3> (ax.Concat (bx));
			foreach (Vector3 u in ax)
				foreach (Vector3 v in bx) axes.Add (Vector3.Cross (u, v));
			Vector3 gap = b.WorldCenter - a.WorldCenter;
			foreach (Vector3 l in axes.Where (l => l.magnitude > 1e-4f)) {
				float reach = Reach (ax, a.size, l) + Reach (bx, b.size, l);
				if (Math.Abs (Vector3.Dot (gap, l)) >= reach) return false;
			}
			return true;
		}
		static float Reach (Vector3[] axes, Vector3 size, Vector3 l)
		{
			return Math.Abs (size.x / 2 * Vector3.Dot (axes [0], l)) + Math.Abs (size.y / 2 * Vector3.Dot (axes [1], l)) + Math.Abs (size.z / 2 * Vector3.Dot (axes [2], l));
		}
	}
}
