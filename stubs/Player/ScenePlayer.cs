// The scene player that stands in for the Unity player: it registers scenes (name, root scripts, scene
// values), plays one in fixed 1/60 s frames, reads typed commands and prints the game's output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class ScenePlayer
	{
		static readonly List<(string name, Type[] roots, Action<SceneSetup> setup)> scenes = new List<(string, Type[], Action<SceneSetup>)>();
		static readonly List<string> lines = new List<string>();
		static TextWriter output = Console.Out;
		static readonly List<(FieldInfo field, object value)> statics = new List<(FieldInfo, object)>();
		static readonly HashSet<Assembly> snapped = new HashSet<Assembly>();

		public static IList<string> Scenes => scenes.Select(s => s.name).ToList();

		// One GameObject per root type, named after it; `setup` gives array lengths and per-type changes.
		public static void Register(string sceneName, Type[] rootTypes, Action<SceneSetup> setup = null)
		{
			scenes.RemoveAll(s => s.name == sceneName);
			scenes.Add((sceneName, rootTypes, setup));
		}

		internal static (string name, Type[] roots, Action<SceneSetup> setup) Registration(string name) => scenes.Find(s => s.name == name);

		// Every line the game and the stand-ins print goes through here.
		public static void Print(string line)
		{
			lock (lines)
			{
				lines.Add(line);
				output.WriteLine(line);
			}
		}

		public static void Run(string sceneName, TextReader commands, TextWriter output)
		{
			ScenePlayer.output = output;
			lock (lines) lines.Clear();
			try
			{
				Engine.Reset();
				ResetStatics();
				if (!SceneManager.Load(sceneName)) return;
				Engine.Frame();
				string line;
				while (!Engine.quit && (line = commands.ReadLine()) != null)
				{
					line = line.Trim();
					if (line == "quit") break;
					if (line.Length > 0 && !line.StartsWith("#")) Command(line);
				}
			}
			finally
			{
				Engine.DestroyAll();
				output.Flush();
				ScenePlayer.output = Console.Out;
			}
		}

		// Game statics go back to their first values at each start, as a fresh Unity play would have them.
		static void ResetStatics()
		{
			foreach (var asm in scenes.SelectMany(s => s.roots).Select(t => t.Assembly).Distinct().Where(a => a != typeof(Object).Assembly && snapped.Add(a)))
				foreach (var t in asm.GetTypes().Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute), false)))
					foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)))
							try { statics.Add((f, f.GetValue(null))); } catch (Exception) { }
			foreach (var s in statics) s.field.SetValue(null, s.value);
		}

		static void Frames(int n) { for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame(); }
		static int FramesFor(string seconds, float fallback) => Math.Max(1, (int)Math.Round((seconds == null ? fallback : Num(seconds)) * 60));
		static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
		static void Act(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); } }

		// Each command acts, then runs frames: wait/until/move as long as they say, the others one.
		static void Command(string line)
		{
			var p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string arg(int i) => i < p.Length ? p[i] : null;
			string rest(int i) => string.Join(" ", p.Skip(i));
			switch (p[0])
			{
				case "wait": Act(() => Frames(FramesFor(arg(1), 0))); return;
				case "until": Act(() => Until(p)); return;
				case "move": Act(() => Move(arg(1), arg(2))); return;
				case "show": Show(); return;
				case "tap":
					Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
					Input.Press();
					break;
				case "key":
					if (Enum.TryParse(arg(1) ?? "", true, out KeyCode k)) Input.PressKey(k);
					else Print("key: unknown key " + arg(1));
					break;
				case "press":
					if (!(Find(arg(1), "press", typeof(EventTrigger)) is EventTrigger down)) break;
					Input.mousePosition = At(arg(2));
					Input.Press();
					Act(() => down.Execute(EventTriggerType.PointerDown));
					break;
				case "release":
					if (Find(arg(1), "release", typeof(EventTrigger)) is EventTrigger up) Act(() => up.Execute(EventTriggerType.PointerUp));
					break;
				case "click": Click(arg(1)); break;
				case "type":
					var field = Find(arg(1), "type", typeof(InputField)) as InputField;
					if (field != null) Act(() => { field.text = rest(2); field.onEndEdit.Invoke(field.text); });
					break;
				case "send":
					var target = GameObject.Find(arg(1) ?? "");
					if (target == null) Print("send: no object " + arg(1));
					else Act(() => target.SendMessage(arg(2), Parse(p.Length > 3 ? rest(3) : null)));
					break;
				case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
				case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
				default: Print("unknown command: " + p[0]); return;
			}
			Frames(1);
		}

		static object Parse(string s)
		{
			if (s == null) return null;
			if (bool.TryParse(s, out var b)) return b;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
			return s;
		}

		// until TEXT [S]: frames run until a line printed since the command began holds TEXT.
		static void Until(string[] p)
		{
			int last = p.Length - 1, frames = 600;
			if (last >= 2 && float.TryParse(p[last], NumberStyles.Float, CultureInfo.InvariantCulture, out var s)) { frames = FramesFor(p[last], 10); last--; }
			string text = string.Join(" ", p.Skip(1).Take(last));
			int start;
			lock (lines) start = lines.Count;
			for (int i = 0; i < frames && !Engine.quit; i++)
			{
				Engine.Frame();
				lock (lines) if (lines.Skip(start).Any(l => l.Contains(text))) return;
			}
			Print("until: \"" + text + "\" not seen");
		}

		// The component of `type` on the object at `path`, or null after saying what is missing.
		static Component Find(string path, string command, Type type)
		{
			var g = path == null ? null : Engine.FindPath(path);
			var c = g?.Existing(type);
			if (g == null) Print(command + ": no object " + path);
			else if (c == null) Print(command + ": no " + type.Name + " at " + path);
			else if (!g.activeInHierarchy) Print(command + ": " + path + " is not active");
			else if (OffScreen(g)) Print(command + ": " + path + " is not on the screen");
			else return c;
			return null;
		}

		// Like Unity, an enabled CanvasGroup above that is not interactable makes the Button not interactable.
		static void Click(string path)
		{
			var b = Find(path, "click", typeof(Button)) as Button;
			if (b == null) return;
			if (!b.enabled) Print("click: " + path + " has its Button disabled");
			else if (Blocked(b.transform)) Print("click: " + path + " is not interactable");
			else Act(() => b.onClick.Invoke());
		}
		static bool Blocked(Transform t) => !(t is null) && (t.go.Existing(typeof(CanvasGroup)) is CanvasGroup g && g.enabled && !g.interactable || Blocked(t.parentT));

		static Vector2 At(string x) => new Vector2(Num(x ?? "0.5") * Screen.width, Screen.height / 2f);

		// move: the pointer moves; press/release run the pointer-down/up entries of the EventTrigger at PATH.
		static void Move(string x, string seconds)
		{
			var from = (Vector2)Input.mousePosition;
			var to = At(x);
			int n = FramesFor(seconds, 0.2f);
			for (int i = 1; i <= n && !Engine.quit; i++)
			{
				Input.mousePosition = Vector2.Lerp(from, to, (float)i / n);
				Engine.Frame();
			}
		}

		// show: each visible panel (a UIComponent whose Alpha is above 0) and each visible text (active
		// and on the screen).
		static void Show()
		{
			foreach (var r in Engine.Roots().ToArray()) Show(r);
		}
		static void Show(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var c in g.components)
			{
				if (IsPanel(c.GetType()) && c.GetType().GetProperty("Alpha")?.GetValue(c) is float a && a > 0)
					Print("[panel] " + Engine.PathOf(g));
				if (c is TextMeshProUGUI t && !string.IsNullOrEmpty(t.text) && t.enabled && !OffScreen(g))
					Print(Engine.PathOf(g) + ": " + t.text.Replace("\r", "").Replace("\n", "\\n"));
			}
			foreach (var child in g.transform.children.ToArray()) Show(child.go);
		}
		static bool IsPanel(Type t) { for (; t != null; t = t.BaseType) if (t.Name == "UIComponent") return true; return false; }
		// Off the screen: it or an object above it is scaled to zero on x or y, sits under an enabled
		// CanvasGroup at alpha 0, or lies a screen width (x) or height (y) or more from its parent.
		static bool OffScreen(GameObject g)
		{
			for (var t = g.transform; !(t is null); t = t.parentT)
				if (t.go.Existing(typeof(CanvasGroup)) is CanvasGroup cg && cg.enabled && cg.alpha <= 0 || t.localScale.x == 0 || t.localScale.y == 0
					|| Math.Abs(t.localPosition.x) >= Screen.width || Math.Abs(t.localPosition.y) >= Screen.height) return true;
			return false;
		}
	}
}
