// Stand-in for the Unity engine: renders nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static string[] Levels;
		public static Action<string> BuildScene;
		public static Action<string> Output = Console.WriteLine;
		public static List<string> Labels = new List<string>();
		public static bool Quit;

		public static void Start(string scene)
		{
			foreach (GameObject g in Engine.objects.ToArray())
				Engine.DestroyNow(g);
			Engine.destroys.Clear();
			Engine.coroutines.Clear();
			Engine.time = Engine.unscaledTime = Engine.frameCount = 0;
			Time.timeScale = 1;
			Input.Hold(new string[0]);
			Input.Next();
			Input.Next();
			Labels = new List<string>();
			Quit = false;
			Engine.LoadLevel(scene, true);
		}
		public static void Hold(params string[] held) => Input.Hold(held);
		public static void Frame(int n = 1)
		{
			for (int i = 0; i < n && !Quit; i++)
				Engine.Frame();
		}
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static List<MonoBehaviour> sleeping;
		internal static double time, unscaledTime;
		internal static int frameCount;
		internal static string pendingLevel;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static void Frame()
		{
			Input.Next();
			frameCount++;
			time += 0.02 * Time.timeScale;
			unscaledTime += 0.02;
			StartPending();
			// Exactly one FixedUpdate and one physics step run per frame, and none while timeScale
			// is 0, unlike Unity, which runs as many fixed steps as the elapsed time needs, from
			// zero to several.
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime * Time.timeScale);
				StartPending();
			}
			Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				if (!c.done && c.frame < frameCount && time >= c.until - 1e-6 && !(c.routine.Current is Coroutine w && !w.done))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			Send("LateUpdate");
			GUI.labels.Clear();
			Send("OnGUI");
			Host.Labels = new List<string>(GUI.labels);
			DestroyDue();
			if (pendingLevel != null)
			{
				LoadLevel(pendingLevel, false);
			}
		}

		internal static void LoadLevel(string level, bool first)
		{
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.parentField && !g.kept && (g.hideFlags & HideFlags.DontSave) == 0)
					DestroyNow(g);
			Host.Output("Loading level " + level);
			Application.loadedLevelName = level;
			Application.loadedLevel = Array.IndexOf(Host.Levels, level);
			sleeping = new List<MonoBehaviour>();
			Host.BuildScene(level);
			List<MonoBehaviour> built = sleeping;
			sleeping = null;
			foreach (MonoBehaviour b in built)
				Wake(b);
			if (!first)
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.awoken && b.enabled && b.gameObject.activeInHierarchy)
						Call(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static void StartPending()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour b))
				return;
			behaviours.Add(b);
			if (sleeping != null)
				sleeping.Add(b);
			else
				Wake(b);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (sleeping != null || b.awoken || !b || !b.gameObject.activeInHierarchy)
				return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static bool Call(MonoBehaviour b, string name, object arg = null) => Call(b, name, arg, out _);
		internal static bool Call(MonoBehaviour b, string name, object arg, out object result)
		{
			result = null;
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(b.GetType(), name)] = m;
			}
			if (m == null)
				return false;
			try
			{
				result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		static void Report(Exception e) =>
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static Type TypeNamed(string name)
		{
			if (!types.TryGetValue(name, out Type type))
				types[name] = type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetTypes())
					.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			return type;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				c.done = true;
			}
			c.frame = frameCount;
			c.until = !c.done && c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		static void DestroyDue()
		{
			while (destroys.Any(d => d.at <= time + 1e-6))
			{
				var due = destroys.FindAll(d => d.at <= time + 1e-6);
				destroys.RemoveAll(d => d.at <= time + 1e-6);
				foreach (var d in due)
					DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!o)
				return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.children.ToArray())
					DestroyNow(t.gameObject);
				foreach (Component c in g.components.ToArray())
					DestroyNow(c);
				g.transform.parentField?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.awoken)
						Call(b, "OnDestroy");
					behaviours.Remove(b);
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds of unscaled time, so deltaTime is always 0.02
		/// times timeScale, unlike Unity, where it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static float time => (float)Engine.time;
		public static float unscaledTime => (float)Engine.unscaledTime;
		public static int frameCount => Engine.frameCount;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void LoadLevel(int index) => LoadLevel(Host.Levels[index]);
		public static void Quit() => Host.Quit = true;
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal int frame;
		internal double until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Output(message == null ? "Null" : message.ToString());
		/// <summary>
		/// Warnings and errors are printed like plain messages, with no mark of their level, unlike
		/// Unity's console.
		/// </summary>
		public static void LogWarning(object message) => Log(message);
		public static void LogError(object message) => Log(message);
		/// <summary>
		/// Does nothing here, while in the Unity editor it pauses play.
		/// </summary>
		public static void Break() { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
