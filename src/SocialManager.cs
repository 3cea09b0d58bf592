using System;
using UnityEngine;

/// <summary>
/// Sign-in, achievements and leaderboard through the engine's Social API, and the game's pages.
/// </summary>
public class SocialManager : MonoBehaviour
{
	ConfigurationData configuration;

	public void Initialize(ConfigurationData configurationData)
	{
		configuration = configurationData;
		Social.localUser.Authenticate(success =>
		{
			Debug.Log("[SocialManager] signed in : " + success);
		});
	}

	/// <summary>
	/// The Social API keeps no saved games, so the local data stands; done is called either way.
	/// </summary>
	public void LoadGame(PlayerData data, Action done)
	{
		Debug.Log("[SocialManager] load game : kept local data (signed in : " + Social.localUser.authenticated + ")");
		done();
	}

	public void SaveGame(PlayerData data, Action done)
	{
		Debug.Log("[SocialManager] save game : kept local data (signed in : " + Social.localUser.authenticated + ")");
		done();
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// The configuration names no achievement, so there is nothing to unlock.
	/// </summary>
	public void UnlockAchievements()
	{
		Debug.Log("[SocialManager] no achievement to unlock");
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	public void ReportBestscore(int score)
	{
		string board = Application.platform == RuntimePlatform.Android ? configuration.bestScorePlayStoreId : configuration.bestScoreAppStoreID;
		Social.ReportScore(score, board, success =>
		{
			Debug.Log("[SocialManager] report score " + score + " : " + success);
		});
	}

	public void OpenFaceBook()
	{
		Application.OpenURL(configuration.facebookLink);
	}

	public void OpenInstaGram()
	{
		Application.OpenURL(configuration.instagramLink);
	}
}
