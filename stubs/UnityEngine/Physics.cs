// Stand-in for the Unity engine: box colliders, falling bodies, raycasts and renderers. Bodies fall
// straight down under gravity until they rest on top of a collider below them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>The box given by the transform's position and scale.</summary>
		public Bounds bounds => new Bounds(transform.position, transform.localScale);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;
		public float distance { get; internal set; }
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
		public Bounds bounds => new Bounds(transform.position, transform.localScale);
	}

	public static class Physics
	{
		const float Gravity = -9.81f, Touch = 1e-4f;
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.GetComponent<Collider>() is Collider c && c.enabled)
					found.Add(c);
			return found;
		}

		/// <summary>The nearest enabled collider on the mask within maxDistance, skipping any that the ray starts inside.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || b.Contains(ray.origin))
					continue;
				float enter = 0f, exit = float.PositiveInfinity;
				if (Slab(ray.origin.x, ray.direction.x, b.min.x, b.max.x, ref enter, ref exit)
					&& Slab(ray.origin.y, ray.direction.y, b.min.y, b.max.y, ref enter, ref exit)
					&& Slab(ray.origin.z, ray.direction.z, b.min.z, b.max.z, ref enter, ref exit)
					&& enter <= maxDistance && enter < nearest)
				{
					nearest = enter;
					hit.collider = c;
					hit.distance = enter;
				}
			}
			return hit.collider != null;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
		{
			if (direction == 0f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		static bool Overlap(float aMin, float aMax, float bMin, float bMax, float margin)
		{
			return aMin < bMax + margin && bMin < aMax + margin;
		}

		// Moves the bodies from the bottom up, then reports the pairs that have started touching.
		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			int n = colliders.Count;
			Vector3[] lo = new Vector3[n], hi = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			List<int> order = new List<int>();
			for (int i = 0; i < n; i++)
			{
				Bounds b = colliders[i].bounds;
				lo[i] = b.min;
				hi[i] = b.max;
				bodies[i] = colliders[i].GetComponent<Rigidbody>();
				if (bodies[i] != null)
					order.Add(i);
			}
			order.Sort((a, b) => lo[a].y.CompareTo(lo[b].y));
			foreach (int i in order)
			{
				Rigidbody body = bodies[i];
				float floor = float.NegativeInfinity;
				for (int j = 0; j < n; j++)
					if (j != i && hi[j].y <= lo[i].y + Touch && hi[j].y > floor
						&& Overlap(lo[i].x, hi[i].x, lo[j].x, hi[j].x, -Touch) && Overlap(lo[i].z, hi[i].z, lo[j].z, hi[j].z, -Touch))
						floor = hi[j].y;
				if (body.velocity.y <= 0f && lo[i].y - floor <= Touch)
				{
					body.velocity = Vector3.zero;
					continue;
				}
				// Only the y part of velocity is integrated, and gravity is a fixed constant.
				// Unity moves a body along all three axes of its velocity and uses the settable
				// Physics.gravity.
				body.velocity.y += Gravity * dt;
				float drop = body.velocity.y * dt;
				if (lo[i].y + drop <= floor)
				{
					drop = floor - lo[i].y;
					body.velocity = Vector3.zero;
				}
				body.transform.position = body.transform.position + new Vector3(0f, drop, 0f);
				lo[i].y += drop;
				hi[i].y += drop;
			}

			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
					if ((bodies[i] != null || bodies[j] != null) && Overlap(lo[i].x, hi[i].x, lo[j].x, hi[j].x, Touch)
						&& Overlap(lo[i].y, hi[i].y, lo[j].y, hi[j].y, Touch) && Overlap(lo[i].z, hi[i].z, lo[j].z, hi[j].z, Touch))
						touching.Add((colliders[i], colliders[j]));
			foreach ((Collider a, Collider b) in touching)
				if (!contacts.Contains((a, b)))
				{
					Collide(a, b);
					Collide(b, a);
				}
			contacts.Clear();
			contacts.UnionWith(touching);
		}

		/// <summary>
		/// Only OnCollisionEnter is ever sent, and the Collision carries only the other game
		/// object. Unity also sends OnCollisionStay and OnCollisionExit and fills in contacts and
		/// relative velocity.
		/// </summary>
		static void Collide(Collider self, Collider other)
		{
			if (!self.gameObject.activeInHierarchy)
				return;
			Collision collision = new Collision { gameObject = other.gameObject };
			foreach (Component c in self.gameObject.components.ToArray())
				Host.Send(c, "OnCollisionEnter", collision);
		}
	}
}
