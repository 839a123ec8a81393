// Stand-in for Unity's physics queries and triggers, on sphere colliders only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)> ();

		/// <summary>Live, active sphere colliders on the layers of the mask.</summary>
		static List<SphereCollider> Colliders (int layerMask)
		{
			return Engine.objects.Where (go => go.live && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
				.SelectMany (go => go.GetComponents<SphereCollider> ()).ToList ();
		}

		/// <summary>The radius scaled by the largest axis of the lossy scale.</summary>
		static float Radius (SphereCollider c)
		{
			Vector3 s = c.transform.lossyScale;
			return c.radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z)));
		}

		/// <summary>Distance along the ray to a sphere, or -1 for a miss or a ray that starts inside.</summary>
		static float Enter (Ray ray, Vector3 center, float radius)
		{
			Vector3 oc = ray.origin - center;
			float b = Vector3.Dot (oc, ray.direction);
			float c = Vector3.Dot (oc, oc) - radius * radius;
			float disc = b * b - c;
			if (c <= 0 || disc < 0) {
				return -1;
			}
			return -b - (float)Math.Sqrt (disc);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance, layerMask);
		}

		/// <summary>The nearest hit along the ray.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit ();
			bool hit = false;
			foreach (SphereCollider c in Colliders (layerMask)) {
				Vector3 center = c.transform.position;
				float t = Enter (ray, center, Radius (c));
				if (t >= 0 && t <= maxDistance && (!hit || t < hitInfo.distance)) {
					Vector3 point = ray.origin + ray.direction * t;
					hitInfo = new RaycastHit { point = point, normal = (point - center).normalized, distance = t, collider = c };
					hit = true;
				}
			}
			return hit;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask)
		{
			return Colliders (layerMask).Where (c => Vector3.Distance (c.transform.position, position) <= radius + Radius (c)).ToArray ();
		}

		/// <summary>Every collider the swept sphere touches; those it overlaps at the start are hit at distance 0.</summary>
		public static RaycastHit[] SphereCastAll (Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			Ray ray = new Ray (origin, direction);
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (SphereCollider c in Colliders (layerMask)) {
				Vector3 center = c.transform.position;
				float r = Radius (c), swept = radius + r;
				if (Vector3.Distance (origin, center) <= swept) {
					hits.Add (new RaycastHit { point = Vector3.zero, normal = -ray.direction, distance = 0, collider = c });
					continue;
				}
				float t = Enter (ray, center, swept);
				if (t >= 0 && t <= maxDistance) {
					Vector3 normal = (ray.origin + ray.direction * t - center).normalized;
					hits.Add (new RaycastHit { point = center + normal * r, normal = normal, distance = t, collider = c });
				}
			}
			return hits.ToArray ();
		}

		/// <summary>After a fixed step: trigger colliders that start or stop overlapping another tell both objects.</summary>
		internal static void Triggers ()
		{
			// Every layer and no Rigidbody: Unity needs a Rigidbody on one of the pair and
			// consults the layer collision matrix, which this stub skips.
			List<SphereCollider> all = Colliders (~0);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			foreach (SphereCollider trigger in all.Where (c => c.isTrigger)) {
				foreach (SphereCollider other in all) {
					if (other.gameObject != trigger.gameObject && !now.Contains ((other, trigger))
						&& Vector3.Distance (trigger.transform.position, other.transform.position) <= Radius (trigger) + Radius (other)) {
						now.Add ((trigger, other));
					}
				}
			}
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ()) {
				Tell (pair.Item1, "OnTriggerEnter", pair.Item2);
				Tell (pair.Item2, "OnTriggerEnter", pair.Item1);
			}
			foreach (var pair in touching.Where (p => !now.Contains (p) && all.Contains (p.trigger) && all.Contains (p.other)).ToList ()) {
				Tell (pair.trigger, "OnTriggerExit", pair.other);
				Tell (pair.other, "OnTriggerExit", pair.trigger);
			}
			touching = now;
		}

		static void Tell (Collider receiver, string message, Collider other)
		{
			foreach (MonoBehaviour mb in receiver.GetComponents<MonoBehaviour> ()) {
				Engine.Call (mb, message, other);
			}
		}
	}
}
