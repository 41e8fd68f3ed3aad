// A plain stand-in for the Unity engine: colliders as axis-aligned boxes, rigidbodies that move
// by velocity and forces, trigger and collision messages, and raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;
		internal virtual Vector3 extents => Vector3.zero;
		/// <summary>
		/// Only the center turns with the rotation, and a sphere counts as its enclosing cube,
		/// unlike Unity, which tests each collider's true shape and orientation.
		/// </summary>
		internal Vector3 min => transform.position + transform.rotation * center - extents;
		internal Vector3 max => transform.position + transform.rotation * center + extents;
		internal bool live => this != null && enabled && gameObject.activeInHierarchy;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extents => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 extents => new Vector3(radius, radius, radius);
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic;
		public RigidbodyInterpolation interpolation;
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Live() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}

		static bool Moving(Rigidbody r) => r != null && !r.isKinematic;

		/// <summary>
		/// Bodies move by gravity and forces but are never pushed apart, and no Stay or
		/// OnCollisionExit messages are sent, unlike Unity, which resolves contacts and sends them.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(Moving))
			{
				Vector3 acceleration = body.useGravity ? gravity : Vector3.zero;
				ConstantForce f = body.GetComponent<ConstantForce>();
				if (f != null && f.enabled)
					acceleration += (f.force + body.transform.rotation * f.relativeForce) / body.mass;
				body.velocity += acceleration * dt;
				body.transform.position += body.velocity * dt;
			}
			Collider[] colliders = Live();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.live || !b.live || a.gameObject == b.gameObject || !Overlap(a, b))
						continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Moving(ra) && !Moving(rb))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (trigger)
					{
						EngineHost.Message(a.gameObject, "OnTriggerEnter", b);
						EngineHost.Message(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Vector3 v = (ra == null ? Vector3.zero : ra.velocity) - (rb == null ? Vector3.zero : rb.velocity);
						EngineHost.Message(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = v });
						EngineHost.Message(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = -v });
					}
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && a.live && b.live && (a.isTrigger || b.isTrigger))
				{
					EngineHost.Message(a.gameObject, "OnTriggerExit", b);
					EngineHost.Message(b.gameObject, "OnTriggerExit", a);
				}
			touching = now;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (Collider c in Live())
			{
				Vector3 lo = c.min, hi = c.max;
				float enter = 0f, exit = maxDistance;
				bool inside = true;
				for (int k = 0; k < 3 && enter <= exit; k++)
				{
					inside &= origin[k] > lo[k] && origin[k] < hi[k];
					if (Mathf.Abs(d[k]) < 1e-6f)
					{
						if (origin[k] < lo[k] || origin[k] > hi[k])
							enter = float.MaxValue;
						continue;
					}
					float t1 = (lo[k] - origin[k]) / d[k], t2 = (hi[k] - origin[k]) / d[k];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (!inside && enter <= exit)
					hits.Add(new RaycastHit { point = origin + d * enter, distance = enter, collider = c });
			}
			// In scene order, not by distance, as the engine gives them.
			return hits.ToArray();
		}
	}
}
