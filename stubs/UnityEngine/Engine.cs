// Stand-in for the engine's player loop and its host side: levels, frames, lifecycle messages, coroutines, input, physics steps, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine: it registers the levels, loads the first one, presses keys,
	/// moves the pointer and runs frames of 1/50 s.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public Behaviour owner;
			public IEnumerator body;
			public double wakeAt;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> created = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static List<string> levels = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static string pendingLevel;
		internal static double now, fixedTime;
		internal static int frame;

		/// <summary>True once Application.Quit has run: the host stops.</summary>
		public static bool quit { get; private set; }

		/// <summary>A fresh engine: no objects, no levels, time 0, nothing pressed.</summary>
		public static void Reset(string dataPath)
		{
			foreach (GameObject g in objects) Mark(g);
			objects.Clear(); created.Clear(); doomed.Clear(); routines.Clear(); touching.Clear();
			levels.Clear(); builders.Clear();
			now = fixedTime = 0; frame = 0; quit = false; pendingLevel = null;
			Time.timeScale = 1;
			Random.generator = new System.Random(1);
			Input.Reset();
			GUI.shown.Clear();
			Application.dataPath = dataPath;
		}

		public static void AddLevel(string name, Action build)
		{
			levels.Add(name);
			builders[name] = build;
		}

		/// <summary>Loads a level at once, as the player does with the first level of the build.</summary>
		public static void Load(string name)
		{
			pendingLevel = name;
			LoadPending();
		}

		/// <summary>Takes a level's object out of play: only Instantiate's copies of it live.</summary>
		public static void Prefab(GameObject go) { go.prefab = true; }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 50); i > 0 && !quit; i--) Frame();
		}

		static void Frame()
		{
			if (quit) return;
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			now += 0.02 * Time.timeScale;
			Input.mouseDelta = Input.mousePosition - Input.lastMouse;
			foreach (Behaviour b in Running()) if (!b.started) { b.started = true; Send(b, "Start"); }
			while (now - fixedTime >= 0.02 - 1e-9)
			{
				fixedTime += 0.02;
				foreach (Behaviour b in Running()) Send(b, "FixedUpdate");
				Physics.Step();
			}
			foreach (Behaviour b in Running()) Send(b, "Update");
			foreach (Routine r in routines.ToList())
				if (r.frame < frame && now >= r.wakeAt - 1e-9 && routines.Remove(r) && Alive(r.owner)) Step(r);
			GUI.shown.Clear();
			foreach (Behaviour b in Running()) Send(b, "OnGUI");
			Input.EndFrame();
			Sweep();
			LoadPending();
		}

		// Host input, as the player presses and points.
		public static void Press(KeyCode key) { Hold(key); Frame(); Release(key); }
		public static void Hold(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); }
		public static void Click() { Input.mouseDown = true; Frame(); }
		public static void Point(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Frame(); }

		/// <summary>What the screen shows: the last GUI pass, then the GUIText and TextMesh texts.</summary>
		public static string Screen()
		{
			var lines = new List<string>(GUI.shown);
			foreach (Component c in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components))
				if (c is GUIText t && t.enabled) lines.Add(c.name + ": " + t.text);
				else if (c is TextMesh m) lines.Add(c.name + ": " + m.text);
			return string.Join("\n", lines);
		}

		internal static void Quit()
		{
			if (quit) return;
			foreach (Behaviour b in Running()) Send(b, "OnApplicationQuit");
			quit = true;
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.prefab).ToList(); }

		internal static IEnumerable<Component> Components(GameObject root)
		{
			return root.components.Concat(root.transform.children.ToList().SelectMany(t => Components(t.gameObject)));
		}

		static bool Alive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		static List<Behaviour> Running()
		{
			var list = created.OfType<Behaviour>().Where(b => Alive(b) && b.enabled).ToList();
			foreach (Behaviour b in list) Awake(b);
			return list;
		}

		internal static void Awake(Component c)
		{
			if (c.awoken || !Alive(c)) return;
			c.awoken = true;
			Send(c, "Awake");
		}

		internal static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			r.frame = frame;
			r.wakeAt = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
						null, args.Select(a => a.GetType()).ToArray(), null);
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void SendToObject(GameObject target, string message, object arg)
		{
			foreach (Component c in target.components.ToList())
				if (c is MonoBehaviour && Alive(c)) Send(c, message, arg);
		}

		static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		static void Sweep()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o is GameObject g) Mark(g);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			objects.RemoveAll(g => g.destroyed);
			created.RemoveAll(c => c.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			g.transform.destroyed = true;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (Transform child in g.transform.children.ToList()) Mark(child.gameObject);
		}

		static void LoadPending()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Mark(g);
			Sweep();
			Console.WriteLine("Loading level " + name);
			Application.loadedLevelName = name;
			Application.loadedLevel = levels.IndexOf(name);
			int first = created.Count;
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (Component c in created.Skip(first).ToList()) Awake(c);
			Sweep();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 and read-only, whereas Unity's fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>
	/// Only these seven keys exist, unlike Unity's full KeyCode list, so Enum.Parse throws on any
	/// other key name.
	/// </summary>
	public enum KeyCode { A, D, E, S, W, Escape, LeftShift }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Vector3 lastMouse, mouseDelta;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only the left button, 0, can report a press here, whereas Unity also reports the right
		/// and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown = false;
			lastMouse = mousePosition;
		}
		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			mousePosition = lastMouse = mouseDelta = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1280 by 720 here, where Unity reports the actual window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool showCursor { get; set; } = true;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string dataPath { get; internal set; } = ".";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.Quit(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing, whereas Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		/// <summary>The art is missing: every path gives a blank clip named after it.</summary>
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}
}
