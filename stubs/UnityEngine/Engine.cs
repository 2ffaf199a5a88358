// Stand-in for the Unity 4 engine (not the real UnityEngine): the player loop that a host drives headless,
// frame by frame, and what the screen shows, written as text lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<string> gone = new HashSet<string>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		static List<string> labels = new List<string>(), lastLabels = new List<string>();

		// host API: where the screen's text goes, what places a level's scene objects, what went wrong
		public static TextWriter Output = Console.Out;
		public static Action<string> SceneBuilder;
		public static List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }

		public static void Log(string line) { Output.WriteLine(line); }

		// host API: a scene object made by no script: a placeholder, optionally under a parent
		public static GameObject Placeholder(string name, Transform parent) { return Placeholder(name, parent, false); }
		internal static GameObject Placeholder(string name, Transform parent, bool asset)
		{
			GameObject g = new GameObject(name, asset);
			g.placeholder = true;
			if (parent != null) g.transform.parent = parent;
			return g;
		}

		// host API: a fresh engine for a new run
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			destroyQueue.Clear();
			gone.Clear();
			pendingLevel = null;
			labels.Clear();
			lastLabels.Clear();
			Errors.Clear();
			QuitRequested = false;
			Time.Reset();
			Input.Clear();
			Screen.Reset();
			Application.loadedLevelName = string.Empty;
			GUI.color = Color.white;
		}

		// host API: load a level at once (the start of a run)
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			DoLoadLevel();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// host API: one frame of the player loop
		public static void Frame()
		{
			WWW.WaitForAll(TimeSpan.FromSeconds(15));
			Time.Advance();
			RunStarts();
			// FixedUpdate runs exactly once per frame in this stub, whereas Unity runs it once per
			// fixed step, which can be zero or several times in a frame.
			foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
			foreach (GameObject g in objects.ToArray())
			{
				foreach (Component c in g.components.ToArray())
				{
					if (!c.destroyed && !g.destroyed) c.Step();
				}
			}
			foreach (MonoBehaviour b in Live()) Call(b, "Update");
			RunRoutines();
			labels.Clear();
			foreach (MonoBehaviour b in Live()) Call(b, "OnGUI");
			if (!labels.SequenceEqual(lastLabels))
			{
				foreach (string l in labels) Log("[gui] " + l);
				if (labels.Count == 0) Log("[gui] (none)");
				lastLabels = new List<string>(labels);
			}
			// a scene object (not one a script made) shown or hidden since the frame before
			foreach (GameObject g in objects.Where(o => !o.scriptMade))
			{
				foreach (Renderer r in g.GetComponents<Renderer>())
				{
					if (r.shownBefore.HasValue && r.shownBefore != r.enabled) Log((r.enabled ? "[shown] " : "[hidden] ") + g.name);
					r.shownBefore = r.enabled;
				}
			}
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel != null) DoLoadLevel();
			Input.Clear();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++) Frame();
		}

		static MonoBehaviour[] Live()
		{
			return behaviours.Where(b => !b.destroyed && b.enabled && b.started).ToArray();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.destroyed || !b.enabled || b.started) continue;
					b.started = true;
					any = true;
					object r = Call(b, "Start");
					if (r is IEnumerator) StartRoutine(b, (IEnumerator)r);
				}
			}
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			Call(b, "Awake");
		}

		internal static void RecordLabel(string text, Color color)
		{
			bool white = color.r == 1f && color.g == 1f && color.b == 1f;
			labels.Add(text.Replace("\n", "\\n") + (white ? string.Empty : string.Format("  (colour {0:0.##},{1:0.##},{2:0.##})", color.r, color.g, color.b)));
		}

		static void DoLoadLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.destroyed && g.transform.parent == null && !g.kept) DestroyNow(g);
			}
			Application.loadedLevelName = name;
			Application.loadedLevel++;
			Time.LevelLoaded();
			Log("== level " + name + " ==");
			if (SceneBuilder != null) SceneBuilder(name);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.destroyed) Call(b, "OnLevelWasLoaded", Application.loadedLevel);
			}
		}

		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject copy = CloneTree(original, original.name + "(Clone)", null, made);
			copy.transform.position = position ?? original.transform.position;
			copy.transform.rotation = rotation ?? original.transform.rotation;
			foreach (MonoBehaviour b in made)
			{
				behaviours.Add(b);
				Call(b, "Awake");
			}
			return copy;
		}

		static GameObject CloneTree(GameObject original, string name, Transform parent, List<MonoBehaviour> made)
		{
			GameObject copy = new GameObject(name, false);
			copy.scriptMade = true;
			copy.placeholder = original.placeholder;
			copy.tag = original.tag;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				if (cc is MonoBehaviour) made.Add((MonoBehaviour)cc);
			}
			foreach (Transform child in original.transform.children.ToArray())
			{
				if (!child.destroyed) CloneTree(child.gameObject, child.name, copy.transform, made);
			}
			return copy;
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				foreach (Component c in g.components) Forget(c);
				g.destroyed = true;
				objects.Remove(g);
				if (g.scriptMade) gone.Add(g.name);
				return;
			}
			Component comp = (Component)o;
			if (comp is Transform)
			{
				DestroyNow(comp.gameObject);
				return;
			}
			comp.gameObject.components.Remove(comp);
			Forget(comp);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				behaviours.Remove(b);
				routines.RemoveAll(r => r.owner == b);
			}
		}

		// the game's messages (Start, Update, OnTriggerEnter...) found by name, as Unity does
		internal static MethodInfo Message(Type type, string name)
		{
			MethodInfo m;
			if (messages.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			messages[(type, name)] = m;
			return m;
		}

		static object Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Message(b.GetType(), name);
			if (m == null) return null;
			return Call(b, m, m.GetParameters().Length == 1 ? args : null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		// as in Unity, a script's exception is logged and the game goes on
		static void Fail(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			Errors.Add(text);
			Log("[error] " + text);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(body);
			if (Advance(r)) routines.Add(r);
			return r.handle;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.owner.destroyed || !r.Ready()) continue;
				if (!Advance(r)) routines.Remove(r);
			}
		}

		// runs a coroutine to its next yield; false when it has ended
		static bool Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				bool more;
				try
				{
					more = r.stack.Peek().MoveNext();
				}
				catch (Exception e)
				{
					Fail(e);
					return false;
				}
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				object y = r.stack.Peek().Current;
				if (y is IEnumerator)
				{
					r.stack.Push((IEnumerator)y);
					continue;
				}
				r.Wait(y);
				return true;
			}
			r.handle.done = true;
			return false;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine();
			object waitFor;
			int frame;
			double until;

			public void Wait(object y)
			{
				waitFor = y;
				frame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				until = w == null ? 0 : Time.now + w.seconds - 1e-6;
			}

			public bool Ready()
			{
				if (Time.frameCount <= frame) return false;
				if (waitFor is WaitForSeconds) return Time.now >= until;
				if (waitFor is WWW) return ((WWW)waitFor).isDone;
				if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
				return true;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public static class Time
	{
		internal static double now, levelStart;

		public static int frameCount { get; private set; }
		/// <summary>
		/// Fixed at 1/60 s in this stub, unlike Unity, where it is the measured length of the last
		/// frame; every step the game scales by deltaTime times 60 is therefore exactly 1.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime { get { return 1f / 60f; } }
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }

		internal static void Advance()
		{
			frameCount++;
			// Time follows the frame count here, not a clock as in Unity: frame 120 reads 2
			// seconds.
			now = frameCount / 60.0;
		}
		internal static void LevelLoaded() { levelStart = now; }
		internal static void Reset()
		{
			frameCount = 0;
			now = levelStart = 0;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform the game is
		/// actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// at the end of the frame, as Unity 4 does
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit()
		{
			Engine.Log("[quit]");
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}
}
