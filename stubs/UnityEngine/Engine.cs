// Stand-in for the Unity player loop: the object registry, life cycle messages, coroutines, Time and the 1/60 s frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 60f;
		static float scale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, where Unity measures the real frame time; at
		/// timeScale 0.5, deltaTime is 1/120 s while unscaledDeltaTime stays 1/60 s.
		/// </summary>
		internal static void Tick() { unscaledDeltaTime = Step; deltaTime = Step * scale; }
		internal static void Reset() { scale = 1; deltaTime = unscaledDeltaTime = 0; }
	}

	public sealed class WaitForEndOfFrame { }
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal bool done;
		public virtual bool isDone => done;
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	internal sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame, phase;
		internal bool done;
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int building, frame, phase;
		internal static double time;
		internal static bool quit;

		// ---- frame loop ----
		internal static void Frame()
		{
			frame++;
			Time.Tick();
			time += Time.deltaTime;
			var all = behaviours.ToArray();
			foreach (var b in all)
				if (Live(b) && !b.started)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
				}
			// Frame sends Start, Update and OnGUI but no FixedUpdate or LateUpdate, both of which
			// Unity's loop sends to scripts.
			Message(all, "Update");
			RunCoroutines(false);
			SceneManager.Tick();
			// OnGUI is called once per frame here, while Unity can call it several times a frame,
			// once for each GUI event.
			Message(all, "OnGUI");
			RunCoroutines(true);
			ProcessDestroys();
			Input.EndFrame();
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && !b.go.dying && b.go.activeInHierarchy;
		static void Message(MonoBehaviour[] all, string name) { foreach (var b in all) if (Live(b) && b.started) Call(b, name); }

		// ---- messages ----
		static MethodInfo Method(Type t, string name, int args)
		{
			string key = t.FullName + ":" + name + ":" + args;
			if (methods.TryGetValue(key, out var m)) return m;
			for (var x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject); x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(i => i.Name == name && i.GetParameters().Length == args && !i.IsGenericMethodDefinition);
			return methods[key] = m;
		}
		internal static MethodInfo Receiver(Type t, string name, bool withValue) => withValue ? Method(t, name, 1) ?? Method(t, name, 0) : Method(t, name, 0) ?? Method(t, name, 1);
		internal static object Call(object target, string name) { var m = Method(target.GetType(), name, 0); return m == null ? null : Invoke(m, target, null); }
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		// ---- life cycle ----
		internal static Component AddComponent(GameObject g, Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t)) return g.transform;
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = g;
			g.components.Add(c);
			if (c is MonoBehaviour b) behaviours.Add(b);
			Activate(g);
			return c;
		}

		internal static void Activate(GameObject g)
		{
			if (building > 0 || g.dying || !g.activeInHierarchy) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (var c in g.transform.children.ToArray()) Activate(c.go);
		}

		// A deactivated object's coroutines stop, as in Unity.
		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (building > 0 || g.dying) return;
			if (g.activeInHierarchy) { if (!was) Activate(g); }
			else if (was) StopCoroutines(c => !c.owner.go.activeInHierarchy);
		}

		// ---- destroy at the end of the frame ----
		internal static void Destroy(Object o)
		{
			if (o) doomed.Add(o);
		}

		static void ProcessDestroys()
		{
			var now = doomed.ToArray();
			doomed.Clear();
			foreach (var o in now) DestroyNow(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				var all = new List<GameObject>();
				Collect(g, all);
				all.ForEach(x => x.dying = true);
				var comps = all.SelectMany(x => x.components).ToArray();
				foreach (var b in comps.OfType<MonoBehaviour>())
					if (b.awoken) Call(b, "OnDestroy");
				g.transform.parentT?.children.Remove(g.transform);
				foreach (var x in all) { x.destroyed = true; objects.Remove(x); kept.Remove(x); }
				foreach (var c in comps) { c.destroyed = true; if (c is MonoBehaviour b) behaviours.Remove(b); }
			}
			else if (o is Component c)
			{
				// A Transform is passed over silently here, while Unity refuses to destroy one and
				// logs an error.
				if (c is Transform) return;
				if (c is MonoBehaviour b)
				{
					if (b.awoken) Call(b, "OnDestroy");
					behaviours.Remove(b);
				}
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (var c in g.transform.children) Collect(c.go, all);
		}

		internal static void DestroyScene()
		{
			foreach (var g in Roots().Where(g => !kept.Contains(g)).ToArray()) DestroyNow(g);
		}

		internal static void DestroyAll()
		{
			foreach (var g in Roots().ToArray()) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			doomed.Clear();
			kept.Clear();
		}

		// ---- finding ----
		internal static IEnumerable<GameObject> Roots() => objects.Where(g => g.transform.parentT is null);

		internal static IEnumerable<Object> FindAll(Type t)
		{
			return objects.Where(g => !g.dying && g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		internal static GameObject FindPath(string path)
		{
			var parts = path.Split('/');
			foreach (var r in Roots().Where(g => g.name == parts[0] && !g.dying))
			{
				var t = Walk(r.transform, parts, 1);
				if (!(t is null)) return t.go;
			}
			return null;
		}
		static Transform Walk(Transform t, string[] parts, int i)
		{
			if (i == parts.Length) return t;
			foreach (var c in t.children)
				if (c.go.name == parts[i] && Walk(c, parts, i + 1) is Transform r) return r;
			return null;
		}

		internal static string PathOf(GameObject g)
		{
			string p = g.name;
			for (var t = g.transform.parentT; !(t is null); t = t.parentT) p = t.go.name + "/" + p;
			return p;
		}

		// ---- coroutines ----
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("coroutine not started: " + owner.name + " is inactive");
				return;
			}
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
		}

		static void StopCoroutines(Func<Coroutine, bool> which) { foreach (var c in coroutines) if (which(c)) c.done = true; }

		static void RunCoroutines(bool endOfFrame)
		{
			int p = ++phase;
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.phase < p && Ready(c, endOfFrame)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (c.wait is WaitForSeconds) return time >= c.until - 1e-6;
			if (c.wait is AsyncOperation a) return a.isDone;
			return c.frame < frame;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (!c.owner) { c.done = true; return; }
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator n) { c.stack.Push(n); continue; }
				c.wait = y;
				c.frame = frame;
				c.phase = phase;
				if (y is WaitForSeconds w) c.until = time + w.seconds;
				return;
			}
		}

		// ---- a fresh start for each run ----
		internal static void Reset()
		{
			DestroyAll();
			building = 0;
			frame = phase = 0;
			time = 0;
			quit = false;
			Time.Reset();
			Random.Reset();
			Screen.Reset();
			Input.Reset();
			Application.Reset();
			AudioListener.volume = 1;
			AudioListener.pause = false;
			GUI.color = Color.white;
			PlayerPrefs.Load();
			Resources.Reset();
			SceneManager.Reset();
			Build.Reset();
		}
	}
}
