// Stand-in for the Unity engine: colliders as spheres (a mesh collider as the box around its
// mesh), trigger overlaps and rays. There is no rigid-body physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		/// <summary>The sphere's radius, set by the host.</summary>
		public float radius = 1;

		internal virtual void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position, e = new Vector3(radius, radius, radius);
			min = c - e;
			max = c + e;
		}

		internal virtual bool IsSphere { get { return true; } }

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			if (a.IsSphere && b.IsSphere)
			{
				return Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
			}
			if (a.IsSphere || b.IsSphere)
			{
				Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
				box.Box(out bmin, out bmax);
				Vector3 c = s.transform.position;
				Vector3 nearest = new Vector3(Mathf.Clamp(c.x, bmin.x, bmax.x), Mathf.Clamp(c.y, bmin.y, bmax.y), Mathf.Clamp(c.z, bmin.z, bmax.z));
				return Vector3.Distance(c, nearest) <= s.radius;
			}
			a.Box(out amin, out amax);
			b.Box(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		/// <summary>Distance along the normalized ray to the first point inside, or -1.</summary>
		internal float Hit(Vector3 origin, Vector3 dir)
		{
			if (IsSphere)
			{
				Vector3 oc = origin - transform.position;
				float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - radius * radius;
				float disc = b * b - c;
				if (disc < 0) return -1;
				float t = -b - (float)Math.Sqrt(disc);
				// A ray that starts inside the sphere reports where it leaves it here, whereas
				// Unity's raycasts do not detect a collider the ray starts inside.
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				return t;
			}
			Vector3 min, max;
			Box(out min, out max);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-6f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0) return -1;
			// Likewise a ray starting inside the box gives the distance where it leaves, where
			// Unity reports no hit.
			return tmin < 0 ? tmax : tmin;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override bool IsSphere { get { return false; } }

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 p = transform.position;
			min = max = p;
			if (sharedMesh == null || sharedMesh.vertices.Length == 0) return;
			bool first = true;
			foreach (Vector3 v in sharedMesh.vertices)
			{
				Vector3 w = p + transform.rotation * v;
				if (first) { min = max = w; first = false; }
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest hit among the colliders on the layers in layerMask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every hit, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Hit(origin, dir);
				if (t < 0 || t > distance) continue;
				hits.Add(new RaycastHit { collider = c, distance = t, point = origin + dir * t });
			}
			// Hits are sorted nearest first in this stub; Unity's RaycastAll promises no order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
