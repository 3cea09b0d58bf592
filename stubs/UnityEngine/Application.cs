// Stand-in for UnityEngine's Application, Screen, Input, Debug, PlayerPrefs and the inspector attributes.
// Output goes through ScenePlayer.Print; Input is fed by the scene player's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android }
	public enum SystemLanguage { Arabic, English, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, ChineseSimplified, ChineseTraditional }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Warning, Log, Exception }

	public static class Application
	{
		public static event Action<string, string, LogType> logMessageReceived;
		public static event Action lowMemory;
		static string dataPath;

		/// <summary>
		/// Platform is always Android and systemLanguage always English here; Unity reports those
		/// of the device the game runs on.
		/// </summary>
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
		/// <summary>
		/// The fullscreen argument is ignored; Unity also applies it to Screen.fullScreen.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
		internal static void Reset() { width = 1080; height = 1920; }
	}

	public enum KeyCode { Escape, C, R }

	// The player's commands press the button or a key for one frame.
	public static class Input
	{
		static bool down;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever read as down, since the player's commands press a single button;
		/// Unity reports each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down && button == 0;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		internal static void Press() => down = true;
		internal static void PressKey(KeyCode k) => keysDown.Add(k);
		internal static void EndFrame()
		{
			down = false;
			keysDown.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}
	}

	public static class Debug
	{
		// The player runs as a development build, as Unity's editor does, unless DEVELOPMENT_BUILD is 0.
		public static bool isDebugBuild => Environment.GetEnvironmentVariable("DEVELOPMENT_BUILD") != "0";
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
		static Dictionary<string, string> keys;
		static string file;

		internal static void Load()
		{
			file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			keys = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}

		/// <summary>
		/// Unity keeps changes in memory until Save or a normal quit; here each SetString reaches
		/// the file before it returns.
		/// </summary>
		public static void SetString(string key, string value) { keys[key] = value ?? ""; Save(); }
		public static string GetString(string key, string defaultValue) => keys.TryGetValue(key, out var v) ? v : defaultValue;
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonConvert.SerializeObject(keys, Formatting.Indented));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public sealed class MultilineAttribute : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
}
