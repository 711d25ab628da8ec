// Stand-in for the engine's physics: rigidbodies that move, sphere colliders, rays and hits.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Radians per second about the axis it points along.</summary>
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			float dt = Time.deltaTime;
			velocity = velocity + force * (dt / mass);
			// The torque is divided by mass alone, not by an inertia tensor as in Unity's physics,
			// so spin rates differ from the engine's.
			angularVelocity = angularVelocity + Vector3.Cross(position - transform.position, force) * (dt / mass);
		}
	}

	/// <summary>A sphere: enough for rays and hits.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly HashSet<(Collider, Collider)> _ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			_ignored.Add((a, b));
			_ignored.Add((b, a));
		}

		/// <summary>The nearest hit; a ray that starts inside a sphere does not hit it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Host.live<Collider>())
			{
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction);
				float q = Vector3.Dot(oc, oc) - c.radius * c.radius;
				float disc = b * b - q;
				if (q <= 0f || disc < 0f) continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0f || t >= nearest) continue;
				nearest = t;
				hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t };
			}
			return hit.collider != null;
		}
	}
}
