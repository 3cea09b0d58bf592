using UnityEngine;

/// <summary>
/// A store product: what it is for and its id in the store.
/// </summary>
[System.Serializable]
public class ProductData : ScriptableObject
{
	public ProductDataType type = ProductDataType.NO_ADS;
	public string productId = string.Empty;
}
