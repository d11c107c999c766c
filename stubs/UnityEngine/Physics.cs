// Stand-in for the Unity engine's physics and cameras: bodies that move under velocity, gravity
// and drag; sphere and axis-aligned box colliders; contacts, line casts and screen rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The box ignores the transform's rotation and scale and always stays axis-aligned, unlike
	/// Unity's box collider, which turns and scales with its transform.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public float drag { get; set; }
		public Collider collider => gameObject.collider;
	}

	public abstract class Collider : Component
	{
		internal abstract Vector3 Center { get; }
		internal abstract bool Contains(Vector3 point);

		// Distance along the unit direction at which the ray enters the collider, or -1.
		internal abstract float Enter(Vector3 origin, Vector3 direction);

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float t = Enter(ray.origin, ray.direction);
			if (t < 0 || t > maxDistance)
				return false;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = this };
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal override Vector3 Center => transform.position + transform.rotation * center;
		/// <summary>
		/// The radius ignores the transform's scale, unlike Unity, which scales it by the largest
		/// axis of the lossy scale.
		/// </summary>
		internal override bool Contains(Vector3 point) => Vector3.Distance(point, Center) < radius;

		internal override float Enter(Vector3 origin, Vector3 direction)
		{
			Vector3 toCenter = Center - origin;
			float along = Vector3.Dot(toCenter, direction);
			float square = radius * radius - (toCenter.magnitude * toCenter.magnitude - along * along);
			if (square < 0)
				return -1;
			float t = along - (float)Math.Sqrt(square);
			return t >= 0 ? t : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		internal override Vector3 Center => transform.position + center;
		internal Vector3 Min => Center - size / 2;
		internal Vector3 Max => Center + size / 2;

		internal override bool Contains(Vector3 p) =>
			p.x > Min.x && p.x < Max.x && p.y > Min.y && p.y < Max.y && p.z > Min.z && p.z < Max.z;

		internal override float Enter(Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] min = { Min.x, Min.y, Min.z }, max = { Max.x, Max.y, Max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i])
						return -1;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		internal Vector3 Closest(Vector3 p) => new Vector3(
			Math.Max(Min.x, Math.Min(p.x, Max.x)), Math.Max(Min.y, Math.Min(p.y, Max.y)), Math.Max(Min.z, Math.Min(p.z, Max.z)));
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		const float Gravity = 9.81f, Skin = 0.01f;
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add(Tuple.Create(collider1, collider2));
			ignored.Add(Tuple.Create(collider2, collider1));
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float length = Vector3.Distance(start, end), nearest = float.MaxValue;
			var ray = new Ray(start, end - start);
			foreach (Collider collider in Colliders().Where(c => !c.Contains(start)))
				if (collider.Raycast(ray, out RaycastHit hit, length) && hit.distance < nearest)
				{
					nearest = hit.distance;
					hitInfo = hit;
				}
			return hitInfo.collider != null;
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static List<Collider> Colliders() =>
			Host.Live().Select(o => o.collider).Where(c => c != null).ToList();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Host.Live().Select(o => o.rigidbody).Where(b => b != null))
			{
				Vector3 v = body.velocity;
				if (body.useGravity)
					v.y -= Gravity * dt;
				v = float.IsPositiveInfinity(body.drag) ? Vector3.zero : v * (1 / (1 + body.drag * dt));
				body.velocity = v;
				body.transform.position += v * dt;
			}
			List<Collider> colliders = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			var entered = new List<Tuple<Collider, Collider, ContactPoint>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = a.rigidbody, bodyB = b.rigidbody;
					var pair = Tuple.Create(a, b);
					if ((bodyA == null && bodyB == null) || ignored.Contains(pair) || !Touch(a, b, out ContactPoint contact, out float depth))
						continue;
					// A body that sinks into a collider without a body is pushed out of it.
					if ((bodyA == null) != (bodyB == null) && depth > 0)
					{
						Rigidbody body = bodyA ?? bodyB;
						Vector3 n = bodyA != null ? contact.normal : -contact.normal;
						body.transform.position += n * depth;
						float into = Vector3.Dot(body.velocity, n);
						if (into < 0)
							body.velocity -= n * into;
					}
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(Tuple.Create(a, b, contact));
				}
			touching = now;
			// Only OnCollisionEnter is sent, once when a pair starts touching; unlike Unity, this
			// stub never sends OnCollisionStay or OnCollisionExit.
			foreach (var enter in entered)
			{
				ContactPoint reversed = enter.Item3;
				reversed.normal = -reversed.normal;
				Host.Send(enter.Item1.gameObject, "OnCollisionEnter", new Collision { gameObject = enter.Item2.gameObject, collider = enter.Item2, contacts = new[] { enter.Item3 } });
				Host.Send(enter.Item2.gameObject, "OnCollisionEnter", new Collision { gameObject = enter.Item1.gameObject, collider = enter.Item1, contacts = new[] { reversed } });
			}
		}

		// Whether a and b touch; the contact's normal points from b toward a, depth is how far they
		// sink into each other.
		static bool Touch(Collider a, Collider b, out ContactPoint contact, out float depth)
		{
			contact = default(ContactPoint);
			depth = 0;
			if (a is BoxCollider && b is SphereCollider)
			{
				bool touch = Touch(b, a, out contact, out depth);
				contact.normal = -contact.normal;
				return touch;
			}
			if (a is SphereCollider sphere)
			{
				Vector3 c = sphere.Center;
				Vector3 other = b is BoxCollider box ? box.Closest(c) : b.Center;
				float reach = sphere.radius + (b is SphereCollider otherSphere ? otherSphere.radius : 0);
				Vector3 d = c - other;
				if (d.magnitude > 1e-5f)
				{
					depth = reach - d.magnitude;
					contact.normal = d.normalized;
					contact.point = c - contact.normal * sphere.radius;
					return depth >= -Skin;
				}
				if (!(b is BoxCollider inside))
				{
					depth = reach;
					contact.normal = Vector3.up;
					contact.point = c;
					return true;
				}
				return Overlap(c, c, inside, sphere.radius, out contact, out depth);
			}
			var boxA = (BoxCollider)a;
			return Overlap(boxA.Min, boxA.Max, (BoxCollider)b, 0, out contact, out depth);
		}

		// Overlap of the box from min to max, grown by radius, with box b, along its shallowest axis.
		static bool Overlap(Vector3 min, Vector3 max, BoxCollider b, float radius, out ContactPoint contact, out float depth)
		{
			contact = default(ContactPoint);
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float[] bLo = { b.Min.x, b.Min.y, b.Min.z }, bHi = { b.Max.x, b.Max.y, b.Max.z };
			depth = float.MaxValue;
			int axis = 0;
			float sign = 1;
			for (int i = 0; i < 3; i++)
			{
				float up = bHi[i] - lo[i] + radius, down = hi[i] - bLo[i] + radius;
				if (Math.Min(up, down) < depth)
				{
					depth = Math.Min(up, down);
					axis = i;
					sign = up < down ? 1 : -1;
				}
			}
			float[] n = new float[3];
			n[axis] = sign;
			contact.normal = new Vector3(n[0], n[1], n[2]);
			contact.point = b.Closest((min + max) / 2);
			return depth >= -Skin;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;

		/// <summary>
		/// The first enabled camera is taken, unlike Unity, which returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main =>
			Host.Live().Select(o => o.camera).FirstOrDefault(c => c != null && c.enabled);

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
