// Stand-in for the Unity 4 engine's player: the frame loop that the host (the example or a test)
// steps, scene loading, and the engine's static services (Time, Input, PlayerPrefs, Application,
// Physics, Debug). Physics contacts are not simulated: the host sends OnTriggerEnter,
// OnTriggerExit and OnCollisionEnter with SendMessage, as the engine would on a contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		// The scene names in build order; Application.loadedLevel is an index into it.
		public static string[] scenes = new string[0];
		// Every line the engine, the scripts and the stand-ins printed.
		public static readonly List<string> printed = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static float unscaledDeltaTime;
		internal static string levelToLoad;

		// Empties the scene and the engine's state, and declares the scene order.
		public static void Reset(params string[] sceneOrder)
		{
			scenes = sceneOrder;
			objects.Clear();
			printed.Clear();
			PlayerPrefs.ints.Clear();
			Input.axes.Clear();
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.loadedLevel = 0;
			levelToLoad = null;
		}

		// One frame: Start where it has not run, then FixedUpdate and the physics step (none while
		// time is frozen), Update, coroutines, LateUpdate; keys pressed for this frame are then
		// released, and a level asked for during the frame is loaded.
		public static void Step(float deltaTime = 0.02f)
		{
			unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts())
				if (Running(script, false))
				{
					script.started = true;
					script.Call("Start");
				}
			if (Time.deltaTime > 0)
			{
				Call("FixedUpdate");
				foreach (GameObject o in objects.ToList())
					if (o.activeInHierarchy && o.rigidbody != null)
						o.rigidbody.Step(Time.deltaTime);
			}
			Call("Update");
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.activeInHierarchy)
					script.RunCoroutines();
			Call("LateUpdate");
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			if (levelToLoad != null)
				Load();
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Running(MonoBehaviour script, bool started)
		{
			return script.started == started && script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Call(string methodName)
		{
			foreach (MonoBehaviour script in Scripts())
				if (Running(script, true))
					script.Call(methodName);
		}

		static void Load()
		{
			int index = Array.IndexOf(scenes, levelToLoad);
			if (index < 0)
				Print("Level '" + levelToLoad + "' couldn't be loaded because it is not in the scene order");
			else
			{
				objects.RemoveAll(o => !o.Root.keptOnLoad);
				Application.loadedLevel = index;
			}
			levelToLoad = null;
		}

		internal static void Print(string line)
		{
			printed.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape }

	// Keys and axes are set by the host: keys for one frame, axes until changed.
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<string> keysUp = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// The level loads at the end of the frame, replacing all objects not kept by DontDestroyOnLoad.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }

		public static void Quit() { Engine.Print("Quit"); }
	}

	public static class Physics
	{
		// The nearest collider box of an active object that the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
				foreach (Collider box in o.components.OfType<Collider>())
				{
					float distance = Distance(ray, box.transform.position - box.size / 2, box.transform.position + box.size / 2);
					if (distance < hitInfo.distance)
						hitInfo.distance = distance;
				}
			return !float.IsPositiveInfinity(hitInfo.distance);
		}

		static float Distance(Ray ray, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return float.PositiveInfinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
