// Stand-in for UnityEngine's assets and drawing/sound components: plain holders that draw nothing.
// AudioSource prints `[sound] <clip name>`; Resources reads JSON files beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }
		public Color color { get { return Get("_Color", Color.white); } set { props["_Color"] = value; } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { props["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { props["_MainTex_ST_Offset"] = value; } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", Vector2.one); } set { props["_MainTex_ST_Scale"] = value; } }
		T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
		public void SetColor(string n, Color c) => props[n] = c;
		public void SetFloat(string n, float f) => props[n] = f;
		public float GetFloat(string n) => Get(n, 0f);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object
	{
		/// <summary>
		/// Only the name is kept; length, channels and frequency are dropped, so the clip holds no
		/// samples, unlike Unity's.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool own;
		// Like Unity, the first read of `material` gives the renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material { name = name }; own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect => (float)Screen.width / Screen.height;
	}

	// Remembers the state played.
	public class Animator : Behaviour
	{
		string state = "";
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	}
	public struct AnimatorStateInfo
	{
		internal string state;
		/// <summary>
		/// Matches the exact name passed to Play only; Unity's IsName also accepts the full path,
		/// with the layer name before a dot.
		/// </summary>
		public bool IsName(string name) => name == state;
	}

	// Counts what it emits instead of drawing particles.
	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		public void Emit(int count) => particleCount += count;

		bool emitting = true;
		float rate = 10, gravity;
		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);
		public struct EmissionModule
		{
			readonly ParticleSystem p;
			internal EmissionModule(ParticleSystem p) { this.p = p; }
			public bool enabled { get { return p.emitting; } set { p.emitting = value; } }
			public float rateOverTimeMultiplier { get { return p.rate; } set { p.rate = value; } }
		}
		public struct MainModule
		{
			readonly ParticleSystem p;
			internal MainModule(ParticleSystem p) { this.p = p; }
			public float gravityModifierMultiplier { get { return p.gravity; } set { p.gravity = value; } }
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute;
		public void Play() => Sound(clip);
		public void PlayOneShot(AudioClip clip, float volumeScale) => Sound(clip);
		void Sound(AudioClip c)
		{
			// Volume, pitch and loop change nothing here; a clip prints once for each Play or
			// PlayOneShot that passes these checks.
			if (c && !mute && !AudioListener.pause && AudioListener.volume > 0 && isActiveAndEnabled)
				ScenePlayer.Print("[sound] " + c.name);
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
	}

	public enum ScaleMode { ScaleToFit }
	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}

	// Reads `Resources/<path>.json` in the program's folder into a new ScriptableObject, once a run.
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void Reset() => cache.Clear();
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : ScriptableObject
		{
			string key = typeof(T).FullName + ":" + path, file = Path.Combine(Root, path + ".json");
			if (cache.TryGetValue(key, out var o)) return (T)o;
			if (!File.Exists(file)) return null;
			o = ScriptableObject.CreateInstance(typeof(T));
			JsonUtility.FromJsonOverwrite(File.ReadAllText(file), o);
			o.name = path.Split('/').Last();
			return (T)(cache[key] = o);
		}
		public static T[] LoadAll<T>(string path) where T : ScriptableObject
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal)
				.Select(n => Load<T>(path.TrimEnd('/') + "/" + n)).ToArray();
		}
		/// <summary>
		/// Does nothing and returns nothing, and the Resources cache keeps every loaded object;
		/// Unity's frees unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
