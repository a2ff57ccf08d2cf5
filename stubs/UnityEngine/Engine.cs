// Plain stand-in for the Unity engine: the frame loop, scenes, time, input, logging and saved settings.
// The host registers its scenes, says what is held and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the whole world in static lists and runs one frame per call: Start for behaviours that
	/// are active and not yet started, FixedUpdate, a physics step, Update, due invokes and OnGUI,
	/// then input rolls over and Flush destroys what was marked and builds any requested scene.
	/// Messages are found by reflection and cached per type and name.
	/// </summary>
	public static class Engine
	{
		internal const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int loading = -1;
		internal static Scene active;
		internal static int frame;
		internal static float time => frame * Time.deltaTime;
		static List<MonoBehaviour> waking;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// A new world: no objects, scenes, input or saved settings.
		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			scenes.Clear();
			loading = -1;
			active = default;
			frame = 0;
			PlayerPrefs.values.Clear();
			Input.Clear();
			Physics.touching.Clear();
		}

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		// An object outside the scene: it gets no messages and nothing finds it, but it can be instantiated.
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name) { prefab = true };
			objects.Remove(prefab);
			return prefab;
		}

		public static void Frame()
		{
			frame++;
			for (int i = 0; i < objects.Count; i++)
				foreach (var b in objects[i].components.OfType<MonoBehaviour>().ToArray())
					if (!b.started && b.gameObject.activeInHierarchy)
					{
						b.started = true;
						Send(b, "Start");
					}
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (var b in Started())
				b.RunInvokes();
			Each("OnGUI");
			Input.Next();
			Flush();
		}

		// The frame's end: destroys, then a requested scene load.
		public static void Flush()
		{
			foreach (var o in doomed.ToArray())
				Kill(o);
			doomed.Clear();
			if (loading < 0)
				return;
			int index = loading;
			loading = -1;
			foreach (var g in objects.ToArray())
				if (g.transform.parent == null && !g.keep)
					Kill(g);
			active = new Scene(scenes[index].name, index);
			Build(scenes[index].build);
		}

		// Awake comes once the whole scene or copy is made.
		internal static void Build(Action make)
		{
			var outer = waking;
			waking = new List<MonoBehaviour>();
			make();
			var made = waking;
			waking = outer;
			foreach (var b in made)
				Send(b, "Awake");
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (waking != null)
				waking.Add(b);
			else
				Send(b, "Awake");
		}

		internal static IEnumerable<T> Live<T>() where T : Object =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed);

		static MonoBehaviour[] Started() => Live<MonoBehaviour>().Where(b => b.started).ToArray();

		static void Each(string message)
		{
			foreach (var b in Started())
				Send(b, message);
		}

		internal static void Send(GameObject g, string message, object argument)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
				Send(b, message, argument);
		}

		// Found by name on the most derived type, private ones too; exceptions are logged, as Unity does.
		internal static void Send(MonoBehaviour b, string message, object argument = null)
		{
			if (!b || !b.gameObject.activeInHierarchy)
				return;
			Type type = b.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, Declared);
				messages[(type, message)] = m;
			}
			try
			{
				m?.Invoke(b, m.GetParameters().Length > 0 ? new[] { argument } : null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}

		static void Kill(Object o)
		{
			if (!o)
				return;
			o.destroyed = true;
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)o;
			g.components.ForEach(x => x.destroyed = true);
			foreach (var child in g.transform.children.ToArray())
				Kill(child.gameObject);
			g.transform.parent = null;
			objects.Remove(g);
		}
	}

	/// <summary>
	/// Unlike Unity, where Time.deltaTime is the measured length of the last frame, it never varies
	/// here.
	/// </summary>
	public static class Time
	{
		// One frame, and one fixed step, is 0.02 s.
		public static float deltaTime => 0.02f;
	}

	public enum KeyCode { UpArrow, DownArrow, W, Alpha1, Alpha2, Alpha3, Alpha4 }

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// What is held in the next frame: key and button names, and axes as name=value.
		public static void Hold(IEnumerable<string> words)
		{
			foreach (var w in words)
			{
				int i = w.IndexOf('=');
				if (i < 0)
					held.Add(w);
				else
					axes[w.Substring(0, i)] = float.Parse(w.Substring(i + 1), CultureInfo.InvariantCulture);
			}
		}

		internal static void Clear()
		{
			held.Clear();
			before.Clear();
			axes.Clear();
		}

		internal static void Next()
		{
			before = held;
			held = new HashSet<string>();
			axes.Clear();
		}

		public static bool anyKey => held.Count > 0;
		public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => Engine.active;
		/// <summary>
		/// The index is stored unchecked, so one outside the registered scenes throws when Flush
		/// indexes the list, where Unity logs an error and loads nothing.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;

		public static void LoadScene(string sceneName)
		{
			int index = Engine.scenes.FindIndex(s => s.name == sceneName);
			if (index < 0)
				Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded: it is not in the build settings");
			else
				Engine.loading = index;
		}
	}
}
