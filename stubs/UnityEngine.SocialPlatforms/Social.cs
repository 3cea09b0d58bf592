// Stand-in for UnityEngine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): never signed in, prints each call as `[social] …` and answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	class LocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("[social] Authenticate");
			callback(false);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ShowAchievementsUI()
		{
			Debug.Log("[social] ShowAchievementsUI");
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("[social] ShowLeaderboardUI");
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[social] ReportScore " + score + " " + board);
			callback(false);
		}
	}
}
