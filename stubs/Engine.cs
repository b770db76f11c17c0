// Stand-in for the part of Unity that runs the scripts: the scene's objects, their messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate), Invoke, coroutines, Instantiate and
// the frame loop. Only the host calls Engine directly (Step, Run, objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resume;
			public int frame;
		}

		public const float FrameTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Call> invokes = new List<Call> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)> ();
		static bool loading;
		static int frame;
		static float fixedClock;

		// Host: builds a scene through build, then wakes its active objects as a loaded scene is woken.
		public static void Load (Action build)
		{
			foreach (var gameObject in objects.ToArray ())
				Discard (gameObject);
			invokes.Clear ();
			routines.Clear ();
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (var gameObject in objects.ToArray ())
				if (gameObject.transform.parent == null && gameObject.activeSelf)
					Activate (gameObject);
		}

		// Host: runs frames for the given unscaled seconds.
		public static void Run (float seconds)
		{
			for (int count = Mathf.RoundToInt (seconds / FrameTime); count > 0; count--)
				Step ();
		}

		// Host: one frame: Start, fixed steps with physics, Update, Invoke, coroutines, LateUpdate.
		public static void Step ()
		{
			frame++;
			float deltaTime = FrameTime * Time.timeScale;
			Time.time += deltaTime;
			fixedClock += deltaTime;
			foreach (var behaviour in Behaviours ())
				if (!behaviour.started) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			for (; fixedClock > Physics.FixedStep - 0.0001f; fixedClock -= Physics.FixedStep) {
				Time.deltaTime = Physics.FixedStep;
				Broadcast ("FixedUpdate");
				Physics.Simulate ();
			}
			Time.deltaTime = deltaTime;
			Broadcast ("Update");
			RunInvokes ();
			RunCoroutines ();
			Broadcast ("LateUpdate");
			Input.pressed.Clear ();
		}

		static IEnumerable<MonoBehaviour> Behaviours () =>
			objects.Where (gameObject => gameObject.activeInHierarchy).SelectMany (gameObject => gameObject.components.OfType<MonoBehaviour> ()).ToArray ();

		static void Broadcast (string message)
		{
			foreach (var behaviour in Behaviours ())
				if (behaviour.started && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
					Send (behaviour, message);
		}

		internal static void Send (MonoBehaviour behaviour, string message, object argument = null)
		{
			var key = (behaviour.GetType (), message);
			if (!methods.TryGetValue (key, out var found)) {
				var info = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods [key] = found = (info, info?.GetParameters ().Length > 0);
			}
			var (method, takesArgument) = found;
			if (method == null)
				return;
			try {
				method.Invoke (behaviour, takesArgument ? new [] { argument } : null);
			} catch (TargetInvocationException error) {
				Debug.LogError (error.InnerException);
			}
		}

		internal static Component Attach (GameObject gameObject, Type type)
		{
			var component = (Component)Activator.CreateInstance (type, true);
			component.gameObject = gameObject;
			gameObject.components.Add (component);
			return component;
		}

		// Awake once, then OnEnable on each activation, for the object and its active children.
		internal static void Activate (GameObject gameObject)
		{
			if (loading || gameObject.asset)
				return;
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				if (gameObject.activeInHierarchy)
					Wake (behaviour);
			foreach (var child in gameObject.transform.children.ToArray ())
				if (child.gameObject.activeInHierarchy)
					Activate (child.gameObject);
		}

		internal static void Wake (MonoBehaviour behaviour)
		{
			if (loading || behaviour.gameObject.asset)
				return;
			if (!behaviour.awake) {
				behaviour.awake = true;
				Send (behaviour, "Awake");
			}
			if (behaviour.gameObject.activeInHierarchy)
				Send (behaviour, "OnEnable");
		}

		internal static void Discard (GameObject gameObject)
		{
			gameObject.destroyed = true;
			objects.Remove (gameObject);
			foreach (var component in gameObject.components)
				component.destroyed = true;
			foreach (var child in gameObject.transform.children.ToArray ())
				Discard (child.gameObject);
		}

		// Deep-copies a hierarchy with its components' fields, pointing references inside the
		// original at their copies, then wakes the copy.
		internal static GameObject Clone (GameObject original, Vector3? position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			var copy = CopyTree (original, null, map);
			copy.name = original.name + "(Clone)";
			// Every instance field below MonoBehaviour, Behaviour or Component is copied, private
			// and non-serialized ones too, while Unity's Instantiate copies only serialized
			// fields. Lists and arrays are handed over as the same instance, and engine objects
			// inside them are not pointed at their copies, unlike Unity.
			foreach (var pair in map)
				if (pair.Key is Component source && !(source is Transform))
					for (var type = source.GetType (); type != typeof (MonoBehaviour) && type != typeof (Behaviour) && type != typeof (Component); type = type.BaseType)
						foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							var value = field.GetValue (source);
							field.SetValue (pair.Value, value is Object reference && map.TryGetValue (reference, out var mapped) ? mapped : value);
						}
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			if (copy.activeSelf)
				Activate (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copy.transform.SetParent (parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (var component in source.components)
				if (!(component is Transform))
					map [component] = Attach (copy, component.GetType ());
			foreach (var child in source.transform.children)
				CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		internal static void Schedule (MonoBehaviour owner, string method, float delay, float repeat) =>
			invokes.Add (new Call { owner = owner, method = method, due = Time.time + delay, repeat = repeat });

		// Invoke runs on scaled time whether or not the object is active.
		static void RunInvokes ()
		{
			while (true) {
				Call next = null;
				foreach (var call in invokes)
					if (call.due <= Time.time + 0.0001f && (next == null || call.due < next.due))
						next = call;
				if (next == null)
					return;
				if (next.repeat > 0)
					next.due += next.repeat;
				else
					invokes.Remove (next);
				if (next.owner.destroyed)
					invokes.Remove (next);
				else
					Send (next.owner, next.method);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			// The body runs to its first yield at once even when the owner's object is inactive,
			// where Unity refuses to start it and logs an error; such a routine is then dropped by
			// the next RunCoroutines.
			Advance (new Routine { owner = owner, body = body });
			return new Coroutine ();
		}

		static void Advance (Routine routine)
		{
			try {
				if (!routine.body.MoveNext ())
					return;
			} catch (Exception error) {
				Debug.LogError (error);
				return;
			}
			// Only WaitForSeconds delays by time. Any other yielded value, a yielded Coroutine
			// included, resumes on a later frame, whereas Unity waits for a yielded Coroutine to
			// finish.
			routine.resume = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routine.frame = frame;
			routines.Add (routine);
		}

		// A coroutine stops when its object is deactivated or destroyed.
		static void RunCoroutines ()
		{
			foreach (var routine in routines.ToArray ()) {
				if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove (routine);
				else if (routine.frame < frame && routine.resume <= Time.time + 0.0001f) {
					routines.Remove (routine);
					Advance (routine);
				}
			}
		}
	}
}
