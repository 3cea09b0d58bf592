/// <summary>
/// How a theme is unlocked.
/// </summary>
public enum PurchaseType
{
	Free,
	Coin,
	Facebook,
	Instagram,
	Challenge
}
