// Stand-in for the Unity engine's physics: bodies that move by their velocity, box colliders for ray
// casts, and the contacts that the host declares in place of a simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic;
		public Vector3 centerOfMass;
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			// Velocity changes at once by force / mass times Engine.Step. Unity stores the force
			// and applies it in its next physics step.
			if (!isKinematic) velocity += force / mass * Engine.Step;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float steerAngle;
		public float rpm;
	}

	public class CharacterJoint : Component
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Rigidbody rigidbody;
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance);
		}

		// The nearest active box collider within distance; one the ray starts on or inside is passed over.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			// Only box colliders are tested here. Unity's ray casts hit colliders of every shape.
			foreach (GameObject go in EngineHost.Objects)
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (!box.enabled) continue;
					Transform t = go.transform;
					Vector3 o = t.InverseTransformPoint(ray.origin);
					Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
					Vector3 lo = box.center - box.size / 2, hi = box.center + box.size / 2;
					float enter = 0, exit = float.PositiveInfinity;
					int axis = -1;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++)
					{
						float oi = Get(o, i), di = Get(d, i), l = Get(lo, i), h = Get(hi, i);
						if (Math.Abs(di) < 1e-9f)
						{
							miss = oi < l || oi > h;
							continue;
						}
						float t1 = (l - oi) / di, t2 = (h - oi) / di;
						if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
						if (t1 > enter) { enter = t1; axis = i; }
						exit = Math.Min(exit, t2);
						miss = enter > exit;
					}
					if (miss || axis < 0 || enter <= 1e-4f || enter > distance || (found && enter >= hitInfo.distance)) continue;
					Vector3 n = Vector3.zero;
					Set(ref n, axis, Get(d, axis) > 0 ? -1 : 1);
					hitInfo = new RaycastHit { point = ray.GetPoint(enter), normal = t.TransformDirection(n), distance = enter, collider = box };
					found = true;
				}
			return found;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }
	}

	// The touching pairs that the host declared: Enter at once, Stay each physics step, Exit when they part.
	internal static class Contacts
	{
		internal class Pair { public GameObject a, b; public Vector3 normal; }
		internal static List<Pair> pairs = new List<Pair>();

		internal static void Begin(GameObject a, GameObject b, Vector3 normal)
		{
			Pair p = new Pair { a = a, b = b, normal = normal };
			pairs.Add(p);
			Send(p, "Enter");
		}

		internal static void End(GameObject a, GameObject b)
		{
			foreach (Pair p in pairs.Where(p => p.a == a && p.b == b || p.a == b && p.b == a).ToList())
			{
				pairs.Remove(p);
				Send(p, "Exit");
			}
		}

		internal static void Stay()
		{
			foreach (Pair p in pairs.ToArray()) Send(p, "Stay");
		}

		internal static void Forget(Object obj)
		{
			pairs.RemoveAll(p => p.a.destroyed || p.b.destroyed || p.a == obj || p.b == obj);
		}

		static void Send(Pair p, string phase)
		{
			Collider ca = p.a.GetComponent<Collider>(), cb = p.b.GetComponent<Collider>();
			bool trigger = ca != null && ca.isTrigger || cb != null && cb.isTrigger;
			// Both sides get b's position as the contact point, with the declared normal, rather
			// than the place where the colliders meet as in Unity.
			Vector3 point = p.b.transform.position;
			Deliver(p.a, p.b, cb, trigger, p.normal, point, phase);
			Deliver(p.b, p.a, ca, trigger, -p.normal, point, phase);
		}

		static void Deliver(GameObject to, GameObject other, Collider otherCollider, bool trigger, Vector3 normal, Vector3 point, string phase)
		{
			object arg;
			if (trigger) arg = otherCollider;
			else
			{
				Rigidbody mine = to.rigidbody, theirs = other.rigidbody;
				arg = new Collision
				{
					gameObject = other, rigidbody = theirs, collider = otherCollider,
					contacts = new[] { new ContactPoint { point = point, normal = normal } },
					relativeVelocity = (theirs == null ? Vector3.zero : theirs.velocity) - (mine == null ? Vector3.zero : mine.velocity)
				};
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			foreach (MonoBehaviour s in to.GetComponents<MonoBehaviour>())
				if (!to.destroyed) Engine.Call(s, message, true, arg);
		}
	}
}
