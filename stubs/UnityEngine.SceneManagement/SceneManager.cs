// Stand-in for UnityEngine.SceneManagement: loads the scenes registered with ScenePlayer. A load drops
// every object DontDestroyOnLoad did not keep, then builds the named scene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static string pending;
		static AsyncOperation op;
		static int steps;

		public static void LoadScene(string sceneName) { pending = sceneName; op = null; }
		// Progress climbs to 0.9 over three frames and stays there while allowSceneActivation is false.
		public static AsyncOperation LoadSceneAsync(string sceneName) { pending = sceneName; steps = 0; return op = new AsyncOperation(); }

		internal static void Reset() { pending = null; op = null; }

		// Called once a frame by the player loop.
		internal static void Tick()
		{
			if (pending == null) return;
			if (op != null)
			{
				op.progress = ++steps >= 3 ? 0.9f : steps * 0.3f;
				if (steps < 3 || !op.allowSceneActivation) return;
			}
			var name = pending;
			var done = op;
			pending = null;
			op = null;
			Load(name);
			if (done != null) { done.progress = 1; done.done = true; }
		}

		internal static bool Load(string name)
		{
			var scene = ScenePlayer.Registration(name);
			if (scene.name == null)
			{
				Debug.LogError("no scene " + name + " is registered");
				return false;
			}
			Engine.DestroyScene();
			Build.Scene(scene.roots, scene.setup);
			return true;
		}
	}
}
