// Stand-in for the Unity engine's physics, plain: a Rigidbody moves by its velocities each fixed
// step, colliders are world-space boxes and spheres, triggers report the first overlap, and
// Raycast hits the nearest collider on the mask's layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		/// <summary>
		/// Radius and distance are ignored, so every body gets the same push. Unity weakens the
		/// force with distance and has no effect beyond radius.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 dir = transform.position - position + Vector3.up * upwardsModifier;
			velocity += dir.normalized * (force / Mathf.Max(mass, 1f) * Time.fixedDeltaTime);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		[SerializeField] bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal virtual float Radius { get { return -1f; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 Extents
		{
			get
			{
				Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f, e = Vector3.zero;
				Quaternion r = transform.rotation;
				foreach (Vector3 axis in new[] { Vector3.right * half.x, Vector3.up * half.y, Vector3.forward * half.z })
				{
					Vector3 w = r * axis;
					e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
				}
				return e;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override float Radius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Math.Abs(s.x), Mathf.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		internal override Vector3 Extents { get { float r = Radius; return new Vector3(r, r, r); } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return Settings.Layer(layerName); }
		public static string LayerToName(int layer) { return Settings.layers.FirstOrDefault(p => p.Value == layer).Key; }
	}

	public static class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		internal static void Forget(Component c)
		{
			touching.RemoveWhere(t => t.Item1 == c || t.Item2 == c);
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (rb == null) continue;
				// No gravity is applied, unlike a default Unity Rigidbody, so bodies keep their
				// velocity until a script changes it.
				go.transform.position += rb.velocity * dt;
				Vector3 w = rb.angularVelocity;
				if (w.sqrMagnitude > 0f)
				{
					go.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * go.transform.rotation;
				}
			}
			List<Collider> all = Colliders().ToList();
			foreach (Collider trigger in all.Where(c => c.isTrigger).ToList())
			{
				foreach (Collider other in all)
				{
					if (other == trigger || other.attachedRigidbody == null) continue;
					if (other.attachedRigidbody == trigger.attachedRigidbody) continue;
					var pair = Tuple.Create(trigger, other);
					if (!Overlap(trigger, other))
					{
						// The pair is dropped with no OnTriggerExit, and OnTriggerStay is never
						// sent. Unity sends both.
						touching.Remove(pair);
						continue;
					}
					if (!touching.Add(pair)) continue;
					trigger.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					if (other.gameObject.live)
					{
						other.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
						GameObject body = other.attachedRigidbody.gameObject;
						if (body != other.gameObject && body.live) body.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a.Radius >= 0f && b.Radius >= 0f)
			{
				return (a.Center - b.Center).magnitude <= a.Radius + b.Radius;
			}
			if (b.Radius >= 0f) { Collider t = a; a = b; b = t; }
			if (a.Radius >= 0f)
			{
				Vector3 c = a.Center, bc = b.Center, e = b.Extents;
				Vector3 nearest = new Vector3(Mathf.Clamp(c.x, bc.x - e.x, bc.x + e.x),
					Mathf.Clamp(c.y, bc.y - e.y, bc.y + e.y), Mathf.Clamp(c.z, bc.z - e.z, bc.z + e.z));
				return (nearest - c).magnitude <= a.Radius;
			}
			Vector3 d = a.Center - b.Center, s = a.Extents + b.Extents;
			return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// A ray starting inside a collider hits it at distance 0, while Unity skips
				// colliders that contain the origin.
				float t = c.Radius >= 0f ? RaySphere(origin, direction, c.Center, c.Radius) : RayBox(origin, direction, c.Center, c.Extents);
				if (t < 0f || t > best) continue;
				best = t;
				found = true;
				hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = c };
			}
			return found;
		}

		static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r;
			if (q > 0f && b > 0f) return -1f;
			float disc = b * b - q;
			return disc < 0f ? -1f : Mathf.Max(0f, -b - Mathf.Sqrt(disc));
		}

		static float RayBox(Vector3 o, Vector3 d, Vector3 c, Vector3 e)
		{
			float tmin = 0f, tmax = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < lo[i] || os[i] > hi[i]) return -1f;
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
				if (tmin > tmax) return -1f;
			}
			return tmin;
		}
	}
}
