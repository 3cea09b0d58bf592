// Stand-in for UnityEngine's assets and drawing/sound components: plain holders that draw nothing.
// AudioSource prints `[sound] <clip name>`; Resources reads JSON files beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { props["_MainTex_ST_Offset"] = value; } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", Vector2.one); } set { props["_MainTex_ST_Scale"] = value; } }
		T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => Get(n, n == "_Color" ? Color.white : default(Color));
		public void SetFloat(string n, float f) => props[n] = f;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object { }
	public class AudioClip : Object
	{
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
				if (!own) { sharedMaterial = sharedMaterial ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material((Shader)null) { name = name }; own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Object.FindObjectOfType<Camera>();
	}

	public class Animator : Behaviour
	{
		string state = "";
		float at;
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			state = stateName;
			at = float.IsInfinity(normalizedTime) ? 0 : normalizedTime;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, at);
	}
	public struct AnimatorStateInfo
	{
		readonly string state;
		public float normalizedTime { get; }
		internal AnimatorStateInfo(string state, float at) { this.state = state; normalizedTime = at; }
		public bool IsName(string name) => name == state;
	}

	// Counts what it emits instead of drawing particles.
	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }
		public void Emit(int count) => particleCount += count;
		public void Play(bool withChildren = true) => isPlaying = true;
		public void Stop(bool withChildren = true) => isPlaying = false;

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
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Sound(clip); }
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = true;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Sound(clip);
		void Sound(AudioClip c)
		{
			if (c && !mute && !AudioListener.pause && AudioListener.volume > 0 && isActiveAndEnabled)
				ScenePlayer.Print("[sound] " + c.name);
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}

	// Reads `Resources/<path>.json` in the program's folder into a new object; engine assets that have
	// no file (prefabs, textures, clips) come blank, named after the path's last part.
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void Reset() => cache.Clear();
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
			string key = type.FullName + ":" + path;
			if (cache.TryGetValue(key, out var o) && (o is null || o)) return o;
			string file = Path.Combine(Root, path + ".json"), last = path.Split('/').Last();
			if (File.Exists(file))
			{
				o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file), o);
				o.name = last;
			}
			else if (type == typeof(GameObject)) o = new GameObject(last) { asset = true };
			else o = Build.Asset(type, last);
			return cache[key] = o;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal)
				.Select(n => Load<T>(path.TrimEnd('/') + "/" + n)).Where(x => x != null).ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true, prog = 1 };
	}
}
