using MobileBridge;
using UnityEngine;

/// <summary>
/// Opens the system share sheet through the native bridge.
/// </summary>
public class ShareManager : MonoBehaviour
{
	public void Share(string text)
	{
		MobileNative.share(text, string.Empty);
	}

	public void SharePromotionShot(string text)
	{
		MobileNative.share(text, string.Empty);
	}
}
