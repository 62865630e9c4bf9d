// Stand-in for Unity: a plain physics. Box colliders are world-axis boxes (the object's position
// plus center, size); ray casts find the nearest, triggers report the pairs that begin to overlap,
// and a rigidbody moves by the velocity its impulses gave it. No gravity, no collisions.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		// The distance along the ray to where it enters the box, or -1.
		internal float Enter(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest active box collider on a layer of the mask, along the ray within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (BoxCollider b in Engine.Active<BoxCollider>())
			{
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				float t = b.Enter(ray);
				if (t >= 0 && t <= best)
				{
					best = t;
					hit.collider = b;
					hit.point = ray.origin + ray.direction * t;
				}
			}
			return hit.collider != null;
		}
	}

	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>An impulse: the force is added to the velocity (mass 1).</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}
}
