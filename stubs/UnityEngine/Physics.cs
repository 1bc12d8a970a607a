// Stand-in for the engine (the host, not rebuilt): colliders as world-aligned boxes, raycasts
// against them, and a Rigidbody that only records forces; there is no physics simulation.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal virtual bool GetBounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>World box: the centre follows the transform, the size its scale; rotation is ignored.</summary>
		internal override bool GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			min = c - half;
			max = c + half;
			return true;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;

		/// <summary>Changes velocity as the force mode says (a fixed step of 0.02 s for Force and Acceleration).</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Acceleration: velocity += force * 0.02f; break;
				default: velocity += force * 0.02f / mass; break;
			}
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider?.transform; } }
	}

	public sealed class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Nearest enabled box on a layer in the mask hit by the ray; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = default(RaycastHit);
			float best = maxDistance;
			bool hit = false;
			foreach (Collider c in Host.LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.GetBounds(out Vector3 min, out Vector3 max)) continue;
				float near = 0, far = float.PositiveInfinity;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Get(origin, axis), d = Get(direction, axis), lo = Get(min, axis), hi = Get(max, axis);
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					near = Math.Max(near, t1);
					far = Math.Min(far, t2);
					if (near > far) miss = true;
				}
				if (miss || inside || near > best) continue;
				best = near;
				hit = true;
				hitInfo = new RaycastHit { distance = near, collider = c, point = origin + direction * near };
			}
			return hit;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}
}
