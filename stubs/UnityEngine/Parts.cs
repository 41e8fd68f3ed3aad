// A plain stand-in for the Unity engine: time, input, prefs, logging, levels and the plain
// components that only keep what the scripts set on them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time;
		public static int frameCount;
		/// <summary>
		/// Fixed at 0.02 s times timeScale here; Unity measures real frame time.
		/// </summary>
		public static float deltaTime => fixedDeltaTime * timeScale;
	}

	public enum KeyCode { F5, F9 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		internal static List<Touch> nextTouches = new List<Touch>();
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		internal static void Next()
		{
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			touches = nextTouches.ToArray();
			nextTouches.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920×1080, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept only in memory, unlike Unity, which stores prefs on disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Application
	{
		public static string persistentDataPath = ".";
		public static string loadedLevelName;

		/// <summary>Ends the scene and builds the named level with the host's builder, if it has one.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in EngineHost.objects.ToArray())
				if (go.transform.parent == null)
					Object.DestroyImmediate(go);
			loadedLevelName = name;
			if (EngineHost.levels.TryGetValue(name, out Action build))
				EngineHost.BuildScene(build);
		}
	}

	public static class GUILayout
	{
		/// <summary>The labels drawn this frame.</summary>
		public static List<string> labels = new List<string>();
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Label(string text) => labels.Add(text);
	}

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name, unlike Unity, which returns null for an unknown one.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public LightType type;
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
	}

	public class Canvas : Behaviour { }

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag, which stays true; Unity plays the clip and clears isPlaying when it
		/// ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}
}
