// Stand-in helper for the Heyzap ad network (not available here): runs an ad's listener call one frame later.
using System;
using System.Collections;
using UnityEngine;

namespace Heyzap
{
	internal class HZAdRunner : MonoBehaviour
	{
		static HZAdRunner runner;

		// A frame, not seconds: ads are shown while the game is paused (timeScale 0).
		public static void NextFrame(Action action)
		{
			if (runner == null)
			{
				GameObject holder = new GameObject("HZAdRunner");
				DontDestroyOnLoad(holder);
				runner = holder.AddComponent<HZAdRunner>();
			}
			runner.StartCoroutine(Run(action));
		}

		static IEnumerator Run(Action action)
		{
			yield return null;
			action();
		}
	}
}
