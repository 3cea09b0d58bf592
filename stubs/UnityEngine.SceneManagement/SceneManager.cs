// Stand-in for UnityEngine.SceneManagement: loads the scenes registered with ScenePlayer. A load drops
// every object DontDestroyOnLoad did not keep, then builds the named scene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded => name != null;
	}

	public static class SceneManager
	{
		static Scene active;
		static string pending;
		static AsyncOperation op;
		static int steps;

		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName) { pending = sceneName; op = null; }
		public static void LoadScene(int sceneBuildIndex) => LoadScene(ScenePlayer.NameOf(sceneBuildIndex));
		// Progress climbs to 0.9 over three frames and stays there while allowSceneActivation is false.
		public static AsyncOperation LoadSceneAsync(string sceneName) { pending = sceneName; steps = 0; return op = new AsyncOperation(); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(ScenePlayer.NameOf(sceneBuildIndex));

		internal static void Reset() { active = default(Scene); pending = null; op = null; }

		// Called once a frame by the player loop.
		internal static void Tick()
		{
			if (pending == null) return;
			if (op != null)
			{
				op.prog = ++steps >= 3 ? 0.9f : steps * 0.3f;
				if (steps < 3 || !op.allowSceneActivation) return;
			}
			var name = pending;
			var done = op;
			pending = null;
			op = null;
			Load(name);
			if (done != null) { done.prog = 1; done.done = true; }
		}

		internal static bool Load(string name)
		{
			var scene = ScenePlayer.Registration(name);
			if (scene.name == null)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return false;
			}
			Engine.DestroyScene();
			active = new Scene { name = name, buildIndex = ScenePlayer.IndexOf(name) };
			Build.Scene(scene.roots, scene.setup);
			return true;
		}
	}
}
