using System;
using UnityEngine;
using DraronexFramework.MVC;
using Event = eDriven.Core.Events.Event;

/// <summary>
/// Holds the game's data: the assets loaded from Resources in Awake and the player's data, kept as
/// JSON in PlayerPrefs.
/// </summary>
public class DataManager : MonoBehaviour
{
	public const string PLAYER_DATA_KEY = "PlayerData";

	[NonSerialized] public PlayerData playerData;
	[NonSerialized] public GamePlayData gamePlayData;
	[NonSerialized] public GamePlayData normalGamePlayData;
	[NonSerialized] public GamePlayData[] challengeDatas;
	[NonSerialized] public ThemeData[] themeDatas;
	[NonSerialized] public ProductData[] productDatas;
	[NonSerialized] public ConfigurationData configurationData;
	[NonSerialized] public GameTextData gameTextData;
	[NonSerialized] public BlockFormatData blockFormatData;

	public QualityData CurrentQualityData { get; private set; }

	void Awake()
	{
		configurationData = Resources.Load<ConfigurationData>("ConfigurationData");
		gameTextData = Resources.Load<GameTextData>("GameTextData");
		blockFormatData = Resources.Load<BlockFormatData>("BlockFormatData");
		CurrentQualityData = Resources.Load<QualityData>("QualityData");
		normalGamePlayData = Resources.Load<GamePlayData>("GamePlayData");
		challengeDatas = Resources.LoadAll<GamePlayData>("Challenges");
		themeDatas = Resources.LoadAll<ThemeData>("Themes");
		productDatas = Resources.LoadAll<ProductData>("Products");
		gamePlayData = normalGamePlayData;
	}

	/// <summary>
	/// The theme granted once every challenge is cleared.
	/// </summary>
	public int ChallengeThemeIndex
	{
		get { return Array.FindIndex(themeDatas, theme => theme.purchaseType == PurchaseType.Challenge); }
	}

	public ProductData GetProductDataByType(ProductDataType type)
	{
		return Array.Find(productDatas, product => product.type == type);
	}

	/// <summary>
	/// A player with nothing saved starts from a new PlayerData.
	/// </summary>
	public void LoadData()
	{
		string json = PlayerPrefs.GetString(PLAYER_DATA_KEY, string.Empty);
		playerData = json == string.Empty ? new PlayerData() : JsonUtility.FromJson<PlayerData>(json);
		CommandManager.DispatchEvent(new Event("OnPlayerDataLoaded"));
	}

	public void SaveData()
	{
		PlayerPrefs.SetString(PLAYER_DATA_KEY, JsonUtility.ToJson(playerData));
		PlayerPrefs.Save();
	}
}
