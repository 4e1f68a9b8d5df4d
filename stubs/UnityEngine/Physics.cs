// Stand-in for the game engine's physics: every collider is a sphere of a settable radius at its
// transform's position. Overlaps with a trigger send OnTriggerEnter/Stay/Exit, overlaps of two solid
// colliders OnCollisionEnter, to the scripts on both objects; casts return the nearest sphere crossed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		static int count;
		internal readonly int id = ++count;
		public bool isTrigger;
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider {
		public float height = 2;
	}

	public class MeshCollider : Collider {
	}

	public class Collision {
		public readonly Transform transform;
		public readonly GameObject gameObject;

		internal Collision (Collider other) {
			transform = other.transform;
			gameObject = other.gameObject;
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>The body's mass is 1, so the force changes the velocity by itself.</summary>
		public void AddForce (Vector3 force) {
			// Unity's default force mode scales the change by the physics step's length over the
			// mass. This stub adds the full force to the velocity in one call.
			velocity += force;
		}

		internal void Move (float deltaTime) {
			if (isKinematic) return;
			if (useGravity) velocity += new Vector3 (0, -9.81f, 0) * deltaTime;
			transform.position += velocity * deltaTime;
		}
	}

	public static class Physics {
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>> ();

		static Tuple<Collider, Collider> Pair (Collider a, Collider b) {
			return a.id < b.id ? Tuple.Create (a, b) : Tuple.Create (b, a);
		}

		static Collider[] Live () {
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.enabled).ToArray ();
		}

		public static void IgnoreCollision (Collider collider1, Collider collider2) {
			ignored.Add (Pair (collider1, collider2));
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo) {
			return Raycast (start, end - start, out hitInfo, (end - start).magnitude);
		}

		/// <summary>Finds the nearest sphere the ray enters; one around the origin is not hit.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Live ()) {
				Vector3 oc = origin - c.transform.position;
				float b = Vector3.Dot (oc, d);
				float disc = b * b - (oc.sqrMagnitude - c.radius * c.radius);
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt (disc);
				if (t >= 0 && t <= best) {
					best = t;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}

		internal static void Step () {
			Collider[] live = Live ();
			var now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
					if (Vector3.Distance (live [i].transform.position, live [j].transform.position) <= live [i].radius + live [j].radius
					    && !ignored.Contains (Pair (live [i], live [j])))
						now.Add (Pair (live [i], live [j]));
			foreach (var p in now) {
				bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
				// No Rigidbody is required on either collider here, unlike Unity, which sends
				// these messages only when the pair includes one. Solid pairs never get
				// OnCollisionStay or OnCollisionExit, which Unity does send.
				if (!touching.Contains (p) && !trigger) {
					Engine.Send (p.Item1.gameObject, "OnCollisionEnter", new Collision (p.Item2));
					Engine.Send (p.Item2.gameObject, "OnCollisionEnter", new Collision (p.Item1));
				} else if (trigger) {
					string message = touching.Contains (p) ? "OnTriggerStay" : "OnTriggerEnter";
					Engine.Send (p.Item1.gameObject, message, p.Item2);
					Engine.Send (p.Item2.gameObject, message, p.Item1);
				}
			}
			foreach (var p in touching.Where (p => !now.Contains (p) && (p.Item1.isTrigger || p.Item2.isTrigger))) {
				Engine.Send (p.Item1.gameObject, "OnTriggerExit", p.Item2);
				Engine.Send (p.Item2.gameObject, "OnTriggerExit", p.Item1);
			}
			touching = now;
		}

		internal static void Clear () {
			touching.Clear ();
			ignored.Clear ();
		}
	}
}
