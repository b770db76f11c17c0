// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform), written from what the game's scripts call. It keeps no rendering; Engine runs it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool (Object obj) => !ReferenceEquals (obj, null) && !obj.destroyed;

		public static bool operator == (Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return aLive && bLive ? ReferenceEquals (a, b) : aLive == bLive;
		}

		public static bool operator != (Object a, Object b) => !(a == b);

		public static T Instantiate<T> (T original) where T : Object => (T)(Object)Engine.Clone (original as GameObject, null, Quaternion.identity);

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object => (T)(Object)Engine.Clone (original as GameObject, position, rotation);

		/// <summary>
		/// Destroy acts only on a component, and at once; a GameObject passed here is left as it
		/// is, unlike Unity, which destroys either kind at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is Component component) {
				component.gameObject.components.Remove (component);
				component.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool asset;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// Unity names a GameObject made without a name New Game Object; this stub calls it
		/// GameObject.
		/// </summary>
		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = (Transform)Engine.Attach (this, typeof (Transform));
			Engine.objects.Add (this);
		}

		public Transform transform { get; }

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Turning an object off calls nothing here, while Unity sends OnDisable to its scripts.
		/// </summary>
		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy)
				Engine.Activate (this);
		}

		public T GetComponent<T> ()
		{
			foreach (var component in components)
				if (component is T found)
					return found;
			return default;
		}

		public Component GetComponent (System.Type type) => components.Find (type.IsInstanceOfType);

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (System.Type type)
		{
			var component = Engine.Attach (this, type);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				Engine.Wake (behaviour);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public bool CompareTag (string value) => gameObject.tag == value;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke (string methodName, float time) => Engine.Schedule (this, methodName, time, 0);

		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.Schedule (this, methodName, time, repeatRate);

		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll (call => call.owner == this && call.method == methodName);

		public Coroutine StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set {
				var worldPosition = position;
				var worldRotation = rotation;
				SetParent (value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal void SetParent (Transform value)
		{
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint (localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint (value);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 right => rotation * Vector3.right;

		public Vector3 up => rotation * Vector3.up;

		public int childCount => children.Count;

		public Transform GetChild (int index) => children [index];

		public Vector3 TransformPoint (Vector3 point) => position + rotation * Vector3.Scale (lossyScale, point);

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			var scale = lossyScale;
			var local = Quaternion.Inverse (rotation) * (point - position);
			for (int axis = 0; axis < 3; axis++)
				local [axis] = scale [axis] == 0 ? 0 : local [axis] / scale [axis];
			return local;
		}
	}
}
