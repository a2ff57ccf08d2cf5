// Plain stand-in for the Unity engine's physics: no gravity, no rotation, no collision response.
// Bodies move by their velocity and colliders, boxes around their object, report when they meet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each step moves live bodies by their gathered force and impulse, then tests every pair of
	/// live colliders as boxes and sends enter and exit messages for pairs whose overlap began or
	/// ended since the last step.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		internal Vector3 force, impulse;

		// Gathered, and applied in the physics step after FixedUpdate.
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse)
				impulse += f;
			else
				force += f;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 extents => new Vector3();

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, e = extents + other.extents;
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}

		internal float Distance(Vector3 point)
		{
			Vector3 d = point - transform.position, e = extents;
			return new Vector3(Math.Max(Math.Abs(d.x) - e.x, 0), Math.Max(Math.Abs(d.y) - e.y, 0), Math.Max(Math.Abs(d.z) - e.z, 0)).magnitude;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Ignores the object's rotation and scale, unlike Unity's box.
		/// </summary>
		internal override Vector3 extents => size / 2;
	}

	public class Collision
	{
		internal Collision(GameObject gameObject) => this.gameObject = gameObject;
		public GameObject gameObject { get; }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Engine.Live<Collider>().Where(c => c.Distance(position) <= radius).ToArray();

		internal static void Step()
		{
			float step = Time.deltaTime;
			foreach (var body in Engine.Live<Rigidbody>())
			{
				body.velocity += body.force * step / body.mass + body.impulse / body.mass;
				body.force = body.impulse = new Vector3();
				Vector3 p = body.transform.position + body.velocity * step;
				if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0)
					p.x = body.transform.position.x;
				if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
					p.z = body.transform.position.z;
				body.transform.position = p;
			}

			// Pairs with a body between them (not the same one) that begin or stop to overlap.
			var colliders = Engine.Live<Collider>().ToArray();
			var bodies = colliders.Select(c => c.GetComponentInParent<Rigidbody>()).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (bodies[i] == bodies[j] || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Send(a.gameObject, "OnTriggerEnter", b);
						Engine.Send(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
						Engine.Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
					}
				}
			// Trigger pairs that separate send nothing here, where Unity sends OnTriggerExit.
			foreach (var (a, b) in touching.Except(now))
				if (!a.isTrigger && !b.isTrigger)
				{
					Engine.Send(a.gameObject, "OnCollisionExit", new Collision(b.gameObject));
					Engine.Send(b.gameObject, "OnCollisionExit", new Collision(a.gameObject));
				}
			touching = now;
		}
	}
}
