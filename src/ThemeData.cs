using UnityEngine;

/// <summary>
/// A theme to unlock: its creature, block skins, price and how it is unlocked.
/// </summary>
[System.Serializable]
public class ThemeData : ScriptableObject
{
	public string ID = string.Empty;
	public int price = 0;
	public PurchaseType purchaseType = PurchaseType.Free;
	public BlockSkin[] blockSkins = new BlockSkin[0];

	[System.NonSerialized] public bool isAvailable = false;

	int blockSkinIndex = 0;
	GameObject creaturePrefab;
	GameObject creatureSadPrefab;

	public BlockSkin BlockSkin
	{
		get { return blockSkins[blockSkinIndex]; }
	}

	/// <summary>
	/// Moves on to the next skin, back to the first after the last.
	/// </summary>
	public void NextBlockSkin()
	{
		blockSkinIndex = (blockSkinIndex + 1) % blockSkins.Length;
	}

	/// <summary>
	/// The prefab files are not written: each prefab is a blank object, made once per scene, and
	/// the Creature that CreatureManager asks of its copy is added to that copy.
	/// </summary>
	public GameObject CreaturePrefab
	{
		get
		{
			if (creaturePrefab == null)
				creaturePrefab = new GameObject(ID + "Creature");
			return creaturePrefab;
		}
	}

	public GameObject CreatureSadPrefab
	{
		get
		{
			if (creatureSadPrefab == null)
				creatureSadPrefab = new GameObject(ID + "CreatureSad");
			return creatureSadPrefab;
		}
	}
}
