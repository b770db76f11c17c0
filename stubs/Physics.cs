// Stand-in for Unity's physics, plain: Rigidbody velocity moves the body each fixed step, box
// colliders are axis-aligned boxes, newly overlapping pairs get OnTriggerEnter or OnCollisionEnter,
// and Raycast finds the nearest box on a ray. No gravity; the one collision response is that a
// moving body sinking into a solid box with no Rigidbody (the road) loses its downward velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionY = 4,
		FreezeRotation = 112
	}

	public enum ForceMode
	{
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force, ForceMode mode) => velocity += force / mass;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The box in world space, scaled by the object's scale; false for a box of no volume.
		internal bool Bounds (out Vector3 min, out Vector3 max)
		{
			var middle = transform.TransformPoint (center);
			var half = Vector3.Scale (size, transform.lossyScale) / 2;
			half = new Vector3 (Math.Abs (half.x), Math.Abs (half.y), Math.Abs (half.z));
			min = middle - half;
			max = middle + half;
			return half.x > 0 && half.y > 0 && half.z > 0;
		}

		internal Rigidbody attachedRigidbody {
			get {
				for (var node = transform; node != null; node = node.parent)
					if (node.GetComponent<Rigidbody> () is Rigidbody body)
						return body;
				return null;
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		public const float FixedStep = 0.02f;
		static HashSet<(int, int)> contacts = new HashSet<(int, int)> ();

		static List<(BoxCollider box, Rigidbody body, Vector3 min, Vector3 max)> Boxes ()
		{
			var boxes = new List<(BoxCollider, Rigidbody, Vector3, Vector3)> ();
			foreach (var gameObject in Engine.objects)
				if (gameObject.activeInHierarchy)
					foreach (var box in gameObject.components.OfType<BoxCollider> ())
						if (box.Bounds (out var min, out var max))
							boxes.Add ((box, box.attachedRigidbody, min, max));
			return boxes;
		}

		internal static void Simulate ()
		{
			foreach (var gameObject in Engine.objects.ToArray ())
				if (gameObject.activeInHierarchy && gameObject.GetComponent<Rigidbody> () is Rigidbody body && !body.isKinematic)
					gameObject.transform.position += body.velocity * FixedStep;
			var boxes = Boxes ();
			var touching = new HashSet<(int, int)> ();
			var entered = new List<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				var a = boxes [i];
				if (a.body == null)
					continue;
				for (int j = 0; j < boxes.Count; j++) {
					var b = boxes [j];
					if (j == i || (b.body != null && j < i) || b.body == a.body)
						continue;
					if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z) {
						if (b.body == null && !a.box.isTrigger && !b.box.isTrigger && !a.body.isKinematic && a.body.velocity.y < 0)
							a.body.velocity.y = 0;
						var pair = (Math.Min (a.box.id, b.box.id), Math.Max (a.box.id, b.box.id));
						if (touching.Add (pair) && !contacts.Contains (pair))
							entered.Add ((a.box, b.box));
					}
				}
			}
			contacts = touching;
			foreach (var (a, b) in entered) {
				Contact (a, b);
				Contact (b, a);
			}
		}

		// The message goes to the collider's object and to the object of its Rigidbody.
		static void Contact (BoxCollider self, BoxCollider other)
		{
			bool trigger = self.isTrigger || other.isTrigger;
			object argument = trigger ? other : new Collision { gameObject = other.gameObject, transform = other.transform };
			var body = self.attachedRigidbody;
			foreach (var receiver in new [] { self.gameObject, body ? body.gameObject : self.gameObject }.Distinct ())
				foreach (var behaviour in receiver.components.OfType<MonoBehaviour> ().ToArray ())
					if (receiver.activeInHierarchy)
						Engine.Send (behaviour, trigger ? "OnTriggerEnter" : "OnCollisionEnter", argument);
		}

		// The nearest active box on the ray, leaving out boxes that hold the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			direction = direction.normalized;
			float nearest = maxDistance;
			foreach (var (box, _, min, max) in Boxes ()) {
				float enter = 0, exit = nearest;
				bool inside = true;
				for (int axis = 0; axis < 3 && enter <= exit; axis++) {
					inside &= origin [axis] > min [axis] && origin [axis] < max [axis];
					if (Math.Abs (direction [axis]) < 0.000001f) {
						if (origin [axis] < min [axis] || origin [axis] > max [axis])
							enter = float.MaxValue;
						continue;
					}
					float t1 = (min [axis] - origin [axis]) / direction [axis], t2 = (max [axis] - origin [axis]) / direction [axis];
					enter = Math.Max (enter, Math.Min (t1, t2));
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (!inside && enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo = new RaycastHit { transform = box.transform, distance = enter };
				}
			}
			return hitInfo.transform != null;
		}
	}
}
