using System;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Reads the app's signing certificate through the Android bridge.
/// </summary>
public class DynamicScript : MonoBehaviour
{
	const int GET_SIGNATURES = 64;

	/// <summary>
	/// Logs the SHA-1 fingerprint of the first signing certificate, or that there is none.
	/// </summary>
	public void GetCertificateFingerprint()
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject packageInfo = activity == null ? null : activity.Call<AndroidJavaObject>("getPackageManager")
				.Call<AndroidJavaObject>("getPackageInfo", activity.Call<string>("getPackageName"), GET_SIGNATURES);
			AndroidJavaObject[] signatures = packageInfo == null ? null : packageInfo.Get<AndroidJavaObject[]>("signatures");
			byte[] certificate = signatures == null ? null : signatures[0].Call<byte[]>("toByteArray");
			if (certificate == null)
			{
				Debug.Log("[DynamicScript] no signing certificate found");
				return;
			}
			using (SHA1 sha1 = SHA1.Create())
			{
				Debug.Log("[DynamicScript] certificate fingerprint : " + BitConverter.ToString(sha1.ComputeHash(certificate)).Replace("-", ":"));
			}
		}
	}
}
