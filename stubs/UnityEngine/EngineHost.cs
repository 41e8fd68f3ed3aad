// A plain stand-in for the Unity engine: the host's part, which holds the scene, sends the
// messages and runs the frames. Public members are for the start program and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Repeat
		{
			public MonoBehaviour owner;
			public string method;
			public float next, rate;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}

		/// <summary>The scene's objects, active or not.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Repeat> repeats = new List<Repeat>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;

		/// <summary>Prefabs by name, for the level serializer to make removed objects again.</summary>
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>Level builders for Application.LoadLevel.</summary>
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>When set, an exception in a script stops the frame instead of being logged.</summary>
		public static bool rethrow;

		/// <summary>Builds a scene as a scene file does: every field is set before the first Awake.</summary>
		public static void BuildScene(Action build)
		{
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
						Wake(b);
		}

		/// <summary>Takes an object built in the scene out of it, to be copied by Instantiate.</summary>
		public static GameObject KeepAsPrefab(GameObject go)
		{
			go.transform.parent = null;
			SetInScene(go, false);
			prefabs[go.name] = go;
			return go;
		}

		public static void PressKey(KeyCode key) => Input.nextKeys.Add(key);
		public static void AddTouch(Touch touch) => Input.nextTouches.Add(touch);

		/// <summary>Ends the scene and clears the engine's state, as a fresh start does.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Object.DestroyImmediate(go);
			destroyQueue.Clear();
			repeats.Clear();
			routines.Clear();
			prefabs.Clear();
			PlayerPrefs.DeleteAll();
			Input.nextKeys.Clear();
			Input.nextTouches.Clear();
			Time.timeScale = 1f;
			Time.time = 0f;
			Time.frameCount = 0;
			Application.loadedLevelName = null;
		}

		public static void Frame()
		{
			Input.Next();
			Time.time += Time.deltaTime;
			MonoBehaviour[] all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in all)
				if (Live(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			if (Time.timeScale > 0f)
			{
				foreach (MonoBehaviour b in all)
					if (Live(b))
						Send(b, "FixedUpdate");
				Physics.Step();
			}
			foreach (MonoBehaviour b in all)
				if (Live(b) && b.started)
					Send(b, "Update");
			foreach (Repeat r in repeats.ToArray())
				while (r.owner != null && Time.time >= r.next)
				{
					r.next += r.rate;
					Send(r.owner, r.method);
				}
			repeats.RemoveAll(r => r.owner == null);
			RunRoutines(false);
			GUILayout.labels.Clear();
			foreach (MonoBehaviour b in all)
				if (Live(b))
					Send(b, "OnGUI");
			RunRoutines(true);
			foreach (Object o in destroyQueue.ToArray())
				Object.DestroyImmediate(o);
			destroyQueue.Clear();
			Time.frameCount++;
		}

		static bool Live(MonoBehaviour b) => b != null && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Enter(GameObject go)
		{
			SetInScene(go, true);
			if (go.activeInHierarchy)
				Activate(go, true);
		}

		static void SetInScene(GameObject go, bool on)
		{
			go.inScene = on;
			objects.Remove(go);
			if (on)
				objects.Add(go);
			foreach (Transform child in go.transform.children)
				SetInScene(child.gameObject, on);
		}

		internal static void Activate(GameObject go, bool on)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				if (on)
					Wake(b);
				else if (b.enabled && b.awoken)
					Send(b, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject, on);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (building)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b != null)
				Send(b, "OnEnable");
		}

		/// <summary>Sends a message to every script on the object, enabled or not, as physics does.</summary>
		internal static void Message(GameObject go, string method, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				Send(b, method, arg);
		}

		internal static void Send(Behaviour b, string method, params object[] args)
		{
			if (b == null)
				return;
			var key = (b.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = key.Item1; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e) when (!rethrow)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r))
				routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext())
				return false;
			if (r.body.Current is WaitForSeconds w)
				r.until = Time.time + w.seconds;
			return true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				bool due = endOfFrame ? r.body.Current is WaitForEndOfFrame
					: r.body.Current == null || (r.body.Current is WaitForSeconds && Time.time >= r.until);
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy || (due && !Step(r)))
					routines.Remove(r);
			}
		}
	}

	public class Coroutine { }
	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
