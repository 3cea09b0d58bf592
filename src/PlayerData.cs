/*
 * Plain serialized fields hold the saved state; coin and bestScore use the anti-cheat ObscuredInt
 * so that their values are not kept plainly in memory. Themes are kept by ThemeData.ID, so a theme
 * counts as owned when its ID is in availableThemes.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Everything kept about the player between sessions, saved as JSON in PlayerPrefs by DataManager.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public ObscuredInt coin = 0;
	public ObscuredInt bestScore = 0;
	public int playCount = 0;
	public int adsCount = 0;
	public int squarePromoAdsCount = 0;
	public int playedTime = 0;
	public bool tutorialPlayed = false;
	public bool noads = false;
	public bool sound = true;
	public bool taptic = true;
	public GameLanguage language = GameLanguage.English;
	public bool languageChangedByUser = false;
	public int currentThemeIndex = 0;
	public List<string> availableThemes = new List<string>();
	/// <summary>
	/// Ten fixed slots; ChallengeScore counts the true ones, so three cleared challenges give 3.
	/// </summary>
	public bool[] challengeCompleted = new bool[10];
	public bool challengeRewarded = false;
	public bool likeRewarded = false;
	public bool reviewRewarded = false;
	public bool everSwipedAtHome = false;
	public bool everButtonClickAtHome = false;
	public string firstPlayDate = string.Empty;
	public string lastPlayDate = string.Empty;

	public bool HasTheme(ThemeData themeData)
	{
		return availableThemes.Contains(themeData.ID);
	}

	public void AddTheme(ThemeData themeData)
	{
		// Keeps each ID once, so unlocking the same theme twice adds nothing.
		if (!HasTheme(themeData))
			availableThemes.Add(themeData.ID);
	}

	/// <summary>
	/// How many challenges are cleared.
	/// </summary>
	public int ChallengeScore
	{
		get
		{
			int score = 0;
			foreach (bool completed in challengeCompleted)
			{
				if (completed)
					score++;
			}
			return score;
		}
	}
}
