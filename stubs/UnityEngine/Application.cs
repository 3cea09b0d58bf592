// Stand-in for UnityEngine's Application, Screen, Input, Debug, PlayerPrefs and the inspector attributes.
// Output goes through ScenePlayer.Print; Input is fed by the scene player's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { Arabic = 1, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public delegate void LowMemoryCallback();
		public static event LogCallback logMessageReceived;
		public static event LowMemoryCallback lowMemory;
		static string dataPath;

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string version => "1.0";
		public static bool isEditor => false;
		public static int targetFrameRate { get; set; }
		public static NetworkReachability internetReachability { get; internal set; }
		// GAME_DATA_PATH if set, else save/ in the working folder; read at each player start.
		public static string persistentDataPath => dataPath ?? (dataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_PATH") is string p && p != "" ? p : "save"));
		public static void OpenURL(string url) => ScenePlayer.Print("[url] " + url);
		public static void Quit() { Engine.quit = true; ScenePlayer.Print("[quit]"); }
		internal static void Log(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);
		internal static void Reset()
		{
			dataPath = null;
			targetFrameRate = -1;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			logMessageReceived = null;
			lowMemory = null;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
		internal static void Reset() { width = 1080; height = 1920; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Menu,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly bool[] down = new bool[3], up = new bool[3], held = new bool[3];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => down[button];
		public static bool GetMouseButtonUp(int button) => up[button];
		public static bool GetMouseButton(int button) => held[button];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

		internal static void Press() { down[0] = held[0] = true; }
		internal static void Release() { held[0] = false; up[0] = true; }
		internal static void PressKey(KeyCode k) { keysDown.Add(k); keysHeld.Add(k); }
		internal static void ReleaseKey(KeyCode k) { keysHeld.Remove(k); keysUp.Add(k); }
		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			keysDown.Clear();
			keysUp.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			Array.Clear(held, 0, 3);
			keysHeld.Clear();
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Emit(message, LogType.Log);
		public static void LogWarning(object message) => Emit(message, LogType.Warning);
		public static void LogError(object message) => Emit(message, LogType.Error);
		// One line: the exception's type and message, and the method it came from.
		public static void LogException(Exception e)
		{
			var ms = new System.Diagnostics.StackTrace(e, false).GetFrames()?.Select(f => f.GetMethod()).Where(x => x != null).ToArray() ?? new System.Reflection.MethodBase[0];
			var m = ms.FirstOrDefault(x => !(x.DeclaringType?.Namespace ?? "").StartsWith("System")) ?? ms.FirstOrDefault();
			Emit(e.GetType().Name + ": " + e.Message + (m == null ? "" : " (at " + m.DeclaringType?.Name + "." + m.Name + ")"), LogType.Exception);
		}
		static void Emit(object message, LogType type)
		{
			string s = message == null ? "Null" : message.ToString();
			ScenePlayer.Print(s);
			Application.Log(s, type);
		}
	}

	// Keys live in one JSON file, PlayerPrefs.json, in Application.persistentDataPath; every change is written at once.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> keys;
		static string file;

		internal static void Load()
		{
			file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			keys = File.Exists(file)
				? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None })
				: new Dictionary<string, object>();
		}
		static Dictionary<string, object> Keys { get { if (keys == null) Load(); return keys; } }
		static void Set(string key, object value) { Keys[key] = value; Save(); }

		public static void SetInt(string key, int value) => Set(key, (long)value);
		public static void SetFloat(string key, float value) => Set(key, (double)value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Keys.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Keys.TryGetValue(key, out var v) && v is double d ? (float)d : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Keys.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Keys.ContainsKey(key);
		public static void DeleteKey(string key) { Keys.Remove(key); Save(); }
		public static void DeleteAll() { Keys.Clear(); Save(); }
		public static void Save()
		{
			var k = Keys;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonConvert.SerializeObject(k, Formatting.Indented));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines = 3) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
