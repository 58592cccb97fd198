// Stand-in for the Unity engine: renders nothing and plays no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only two of Unity's four force modes: Acceleration and VelocityChange, which Unity has, are
	/// not defined here.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		// world centre and half extents (a sphere's are its radius on each axis), set by Shape()
		internal Vector3 c, h;
		internal abstract void Shape();

		internal Vector3 World(Vector3 center) => transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override void Shape()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			c = World(center);
			h = new Vector3(r, r, r);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;

		/// <summary>
		/// The box stays aligned to the world axes whatever the transform's rotation, unlike Unity,
		/// whose box colliders turn with their object.
		/// </summary>
		internal override void Shape()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			c = World(center);
			h = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		internal Vector3 force;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) velocity += f / mass;
			else force += f;
		}

		public bool SweepTest(Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Physics.Colliders())
				if (!c.isTrigger && c.attachedRigidbody == this) Physics.Cast(c, Vector3.zero, direction.normalized, ref best, ref hit);
			return hit.collider != null;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Skin = 0.01f;

		class Pair { public Collider a, b; public bool trigger; public Vector3 n, p; }
		static List<Pair> pairs = new List<Pair>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			return Cast(null, origin, direction.normalized, ref best, ref hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit = new RaycastHit();
			return Cast(null, origin, direction.normalized, ref distance, ref hit);
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).enabled) list.Add((Collider)o);
			return list;
		}

		static float A(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		static Vector3 U(int i, float s) => i == 0 ? new Vector3(s, 0, 0) : i == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s);

		// casts a ray (from == null) or the shape of `from` along d to the nearest non-trigger collider not of its own body, entered within best
		internal static bool Cast(Collider from, Vector3 o, Vector3 d, ref float best, ref RaycastHit hit)
		{
			Vector3 fh = Vector3.zero;
			Rigidbody skip = null;
			if (from != null) { from.Shape(); o = from.c; fh = from.h; skip = from.attachedRigidbody; }
			bool found = false;
			// Triggers are skipped even by plain rays, unlike Unity, whose raycasts hit trigger
			// colliders by default.
			foreach (Collider c in Colliders())
			{
				// rays pass the layer Ignore Raycast (2)
				if (c.isTrigger || (skip != null && c.attachedRigidbody == skip) || (from == null && c.gameObject.layer == 2)) continue;
				c.Shape();
				Vector3 cc = c.c, ch = c.h;
				float t;
				Vector3 n;
				if (c is SphereCollider && (from == null || from is SphereCollider))
				{
					float r = ch.x + fh.x;
					Vector3 m = o - cc;
					float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - r * r;
					if (q <= 0 || b > 0 || b * b - q < 0) continue;
					t = -b - Mathf.Sqrt(b * b - q);
					n = (o + d * t - cc) / r;
				}
				else
				{
					// Any cast that involves a box treats a sphere in it as a cube of the same
					// half extent, where Unity sweeps the true shapes.
					Vector3 h = ch + fh;
					float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
					int k = 0;
					for (int i = 0; i < 3; i++)
					{
						float di = A(d, i), oi = A(o, i) - A(cc, i), hi = A(h, i);
						if (Mathf.Abs(di) < 1e-6f) { if (Mathf.Abs(oi) > hi) tmin = float.PositiveInfinity; continue; }
						float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
						if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
						if (t1 > tmin) { tmin = t1; k = i; }
						tmax = Mathf.Min(tmax, t2);
					}
					if (tmin > tmax || tmin < 0) continue;
					t = tmin;
					n = U(k, A(d, k) > 0 ? -1 : 1);
				}
				if (t > best) continue;
				best = t;
				found = true;
				hit.collider = c;
				hit.normal = n;
				hit.point = o + d * t - Vector3.Scale(n, fh);
			}
			return found;
		}

		// depth of the overlap of a and b (negative when apart), normal pointing from b to a, and a contact point
		static float Overlap(Collider a, Collider b, out Vector3 n, out Vector3 p)
		{
			Vector3 ca = a.c, ha = a.h, cb = b.c, hb = b.h;
			if (a is SphereCollider && b is SphereCollider)
			{
				Vector3 d = ca - cb;
				float m = d.magnitude;
				n = m > 1e-5f ? d / m : Vector3.up;
				p = cb + n * hb.x;
				return ha.x + hb.x - m;
			}
			if (a is SphereCollider) return SphereBox(ca, ha.x, cb, hb, out n, out p);
			if (b is SphereCollider)
			{
				float depth = SphereBox(cb, hb.x, ca, ha, out n, out p);
				n = -n;
				return depth;
			}
			float best = float.PositiveInfinity;
			n = Vector3.up;
			float[] mid = new float[3];
			for (int i = 0; i < 3; i++)
			{
				float di = A(ca, i) - A(cb, i), o = A(ha, i) + A(hb, i) - Mathf.Abs(di);
				if (o < best) { best = o; n = U(i, di < 0 ? -1 : 1); }
				mid[i] = (Mathf.Max(A(ca, i) - A(ha, i), A(cb, i) - A(hb, i)) + Mathf.Min(A(ca, i) + A(ha, i), A(cb, i) + A(hb, i))) / 2;
			}
			p = new Vector3(mid[0], mid[1], mid[2]);
			return best;
		}

		// normal from the box to the sphere
		static float SphereBox(Vector3 c, float r, Vector3 bc, Vector3 bh, out Vector3 n, out Vector3 p)
		{
			Vector3 d = c - bc;
			Vector3 q = new Vector3(Mathf.Clamp(d.x, -bh.x, bh.x), Mathf.Clamp(d.y, -bh.y, bh.y), Mathf.Clamp(d.z, -bh.z, bh.z));
			float m = (d - q).magnitude;
			if (m > 1e-5f)
			{
				n = (d - q) / m;
				p = bc + q;
				return r - m;
			}
			float best = float.PositiveInfinity;
			n = Vector3.up;
			for (int i = 0; i < 3; i++)
			{
				float f = A(bh, i) - Mathf.Abs(A(d, i));
				if (f < best) { best = f; n = U(i, A(d, i) < 0 ? -1 : 1); }
			}
			p = c + n * best;
			return r + best;
		}

		internal static void Simulate(float dt)
		{
			if (dt <= 0) return;
			List<Collider> cs = Colliders();
			List<Rigidbody> bodies = cs.ConvertAll(c => c.attachedRigidbody);
			cs.ForEach(c => c.Shape());
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody r = (Rigidbody)o;
				if (!r.isKinematic)
				{
					r.velocity += (r.force / r.mass + (r.useGravity ? gravity : Vector3.zero)) * dt;
					// steps of at most 0.1 so that a body is put back out through the side it came in
					int n = 1 + (int)(r.velocity.magnitude * dt / 0.1f);
					for (int k = 0; k < n; k++)
					{
						r.transform.position += r.velocity * (dt / n);
						// Only contacts with colliders that have no rigidbody are resolved, so two
						// bodies pass through each other here, unlike Unity, which pushes them
						// apart.
						for (int i = 0; i < cs.Count; i++)
							if (bodies[i] == r && !cs[i].isTrigger && r.detectCollisions)
								for (int j = 0; j < cs.Count; j++)
									if (bodies[j] == null && !cs[j].isTrigger)
									{
										cs[i].Shape();
										float depth = Overlap(cs[i], cs[j], out Vector3 normal, out _);
										if (depth > 0) PushOut(r, normal, depth);
									}
					}
				}
				r.force = Vector3.zero;
			}
			cs.ForEach(c => c.Shape());
			List<Pair> now = new List<Pair>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == rb || (ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) continue;
					if (Overlap(a, b, out Vector3 n, out Vector3 p) > -Skin)
						now.Add(new Pair { a = a, b = b, trigger = a.isTrigger || b.isTrigger, n = n, p = p });
				}
			List<Pair> prev = pairs;
			pairs = now;
			foreach (Pair p in now)
			{
				Pair old = prev.Find(q => q.trigger == p.trigger && ((q.a == p.a && q.b == p.b) || (q.a == p.b && q.b == p.a)));
				// A trigger pair gets only Enter and Exit, unlike Unity, which also sends
				// OnTriggerStay while the overlap lasts.
				if (old == null) Send(p, "Enter");
				else if (!p.trigger) Send(p, "Stay");
			}
			foreach (Pair p in prev)
				if (!now.Exists(q => q.trigger == p.trigger && ((q.a == p.a && q.b == p.b) || (q.a == p.b && q.b == p.a))))
					Send(p, "Exit");
		}

		/// <summary>
		/// Only the velocity into the surface is removed, with no bounce and no friction, where
		/// Unity applies friction from the colliders' physic materials.
		/// </summary>
		static void PushOut(Rigidbody r, Vector3 n, float depth)
		{
			r.transform.position += n * depth;
			float v = Vector3.Dot(r.velocity, n);
			if (v < 0) r.velocity -= n * v;
		}

		static void Send(Pair p, string what)
		{
			if (!p.a || !p.b) return;
			if (p.trigger)
			{
				To(p.a, "OnTrigger" + what, p.b);
				To(p.b, "OnTrigger" + what, p.a);
			}
			else
			{
				To(p.a, "OnCollision" + what, Hit(p.a, p.b, p.n, p.p, what));
				To(p.b, "OnCollision" + what, Hit(p.b, p.a, -p.n, p.p, what));
			}
		}

		static Collision Hit(Collider self, Collider other, Vector3 n, Vector3 p, string what)
		{
			Rigidbody r = other.attachedRigidbody;
			return new Collision
			{
				gameObject = r != null ? r.gameObject : other.gameObject,
				// an exit has no contact points
				contacts = what == "Exit" ? new ContactPoint[0] : new[] { new ContactPoint { point = p, normal = n, thisCollider = self, otherCollider = other } }
			};
		}

		static void To(Collider c, string message, object arg)
		{
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
