using MobileBridge;
using UnityEngine;

/// <summary>
/// Opens the system share sheet through the native bridge.
/// </summary>
public class ShareManager : MonoBehaviour
{
	/// <summary>
	/// Path of the promotion image shared with SharePromotionShot, as set in the scene.
	/// </summary>
	public string promotionShotPath = string.Empty;

	public void Share(string text)
	{
		MobileNative.share(text, string.Empty);
	}

	public void SharePromotionShot(string text)
	{
		MobileNative.share(text, promotionShotPath);
	}
}
