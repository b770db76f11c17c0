// Stand-in for the rest of Unity's API that the game's scripts call: Time, Input, audio, lights,
// camera, materials, render settings, PlayerPrefs (kept in memory), Resources, Debug and the
// attributes. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode
	{
		Space,
		LeftControl,
		E,
		F,
		Q
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		// The device tilt, set by the host.
		public static Vector3 acceleration;

		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);

		// There is no joystick or arrow key held here, so every axis rests at 0.
		public static float GetAxis (string axisName) => 0;

		// Host: presses a key for the next frame.
		public static void Press (KeyCode key) => pressed.Add (key);
	}

	public class Animator : Behaviour
	{
		// The last trigger set, for the host to show.
		public string trigger;

		public void SetTrigger (string name) => trigger = name;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		float startTime = -1;

		public bool isPlaying => startTime >= 0 && (clip == null || loop || Time.time < startTime + clip.length);

		public void Play () => startTime = Time.time;

		public void Stop () => startTime = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Light : Behaviour
	{
		public Color color = new Color (1, 1, 1);
		public float intensity = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Material : Object
	{
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4> ();

		public Vector4 GetVector (string name) => vectors.TryGetValue (name, out var value) ? value : default;

		public void SetVector (string name, Vector4 value) => vectors [name] = value;
	}

	public class MeshRenderer : Component
	{
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
		}
	}

	public class Sprite : Object
	{
	}

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
		public static Material skybox;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void SetInt (string key, int value) => values [key] = value;
		public static int GetInt (string key) => values.TryGetValue (key, out var value) ? (int)value : 0;
		public static void SetString (string key, string value) => values [key] = value;
		public static string GetString (string key) => values.TryGetValue (key, out var value) ? (string)value : "";
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path) => assets.TryGetValue (path, out var asset) ? asset : null;

		// Host: registers a prefab; it leaves the scene and gets no messages.
		public static void Add (string path, GameObject prefab)
		{
			assets [path] = prefab;
			MarkAsset (prefab);
		}

		static void MarkAsset (GameObject gameObject)
		{
			gameObject.asset = true;
			Engine.objects.Remove (gameObject);
			foreach (var child in gameObject.transform.children)
				MarkAsset (child.gameObject);
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);

		public static void LogError (object message) => Console.Error.WriteLine ("Error: " + message);
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Host: builds the named scene's objects.
		public static Action<string> sceneBuilder;

		// Destroys the scene's objects and builds the named scene.
		public static void LoadScene (string sceneName) => Engine.Load (() => sceneBuilder (sceneName));
	}
}
