/// <summary>
/// Store product kinds; GetProductDataByType looks products up by these.
/// </summary>
public enum ProductDataType
{
	NO_ADS,
	NO_ADS_SALE
}
