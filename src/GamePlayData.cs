using UnityEngine;

/// <summary>
/// The rules of one kind of run: speeds in units and degrees per second, the fit threshold in
/// degrees, coin rules and save-life conditions. Challenge runs end at challengeScore.
/// </summary>
[System.Serializable]
public class GamePlayData : ScriptableObject
{
	public enum GamePlayMode
	{
		Normal,
		Challenge
	}

	public GamePlayMode gamePlayMode = GamePlayMode.Normal;
	public int gamePlayModeIndex = 0;
	public int challengeScore = 0;

	public float initialFallingSpeed = 0.3f;
	public float maximumFallingSpeed = 1.2f;
	public float additionalFallingSpeed = 0.01f;
	public float fallingSpeedComboMultiplier = 0.02f;
	public float additionalNextTurnFallingSpeedRatio = 1.1f;
	public float initialRotationSpeed = 60f;
	public float maximumRotationSpeed = 180f;
	public float additionalRotationSpeed = 1f;
	public float rotationSpeedComboMultiplier = 2f;
	public float additionalNextTurnRotationSpeedRatio = 1.1f;
	public int slowerSpeedAtEvery = 10;
	public int maximumFitLevel = 13;
	public float fitThreshold = 8f;
	public float comboResetRotation = 720f;
	public float additionalHeightRatioWhenSucceed = 1f;
	public StartBalance startBalance = new StartBalance();

	public bool saveLifeEnabled = true;
	public int minimumScoreForSaveLife = 10;
	public float minimumBestScoreRatioForSaveLife = 0.5f;
	public bool resetComboWhenFailed = true;

	public bool giveCoinEnabled = true;
	public int giveCoinEvery = 5;
	public int coinAmount = 1;
	public int bonusCoinAmount = 5;
	public int changeThemeAtEvery = 20;

	/// <summary>
	/// Blocks set moving in the current run.
	/// </summary>
	[System.NonSerialized] public int blockMovements = 0;

	public float ReduceHeightWhenFailed
	{
		get { return startBalance.reduceHeightWhenFailed; }
	}

	public float AddHeightWhenSucceed
	{
		get { return startBalance.addHeightWhenSucceed; }
	}

	/// <summary>
	/// Clears what the previous run counted.
	/// </summary>
	public void Reset()
	{
		blockMovements = 0;
	}
}
