using Heyzap;
using UnityEngine;

/// <summary>
/// Shows the ads through Heyzap. Every ad that ends calls OnAdsSucceed or OnAdsFailed, which the
/// caller sets before showing it.
/// </summary>
public class ADSManager : MonoBehaviour
{
	public System.Action OnAdsSucceed;
	public System.Action OnAdsFailed;

	public void Initialize(ConfigurationData configuration)
	{
		HeyzapAds.Start(configuration.heyZapPublisherId, 0);
		HZInterstitialAd.SetDisplayListener(OnInterstitialState);
		HZIncentivizedAd.SetDisplayListener(OnRewardedState);
	}

	public void ShowBanner()
	{
		HZBannerAd.Show();
	}

	public void HideBanner()
	{
		HZBannerAd.Hide();
	}

	public void ShowInterstitial()
	{
		HZInterstitialAd.Show();
	}

	public void ShowRewardedVideo()
	{
		HZIncentivizedAd.Show();
	}

	/// <summary>
	/// Loads the next interstitial ahead of the result that shows it.
	/// </summary>
	public void FetchSquareBanner()
	{
		HZInterstitialAd.Fetch();
	}

	public void ShowCrossPromotionBanner()
	{
		KetchappPromotionAndroid.Show();
	}

	/// <summary>
	/// An interstitial counts as watched once it is closed.
	/// </summary>
	void OnInterstitialState(string state, string tag)
	{
		if (state == "hide")
			Succeed();
		else if (state == "failed")
			Fail();
	}

	/// <summary>
	/// A rewarded video counts only when it was watched to the end.
	/// </summary>
	void OnRewardedState(string state, string tag)
	{
		if (state == "incentivized_result_complete")
			Succeed();
		else if (state == "incentivized_result_incomplete" || state == "failed")
			Fail();
	}

	void Succeed()
	{
		Debug.Log("[ADSManager] ad succeeded");
		if (OnAdsSucceed != null)
			OnAdsSucceed();
	}

	void Fail()
	{
		Debug.Log("[ADSManager] ad failed");
		if (OnAdsFailed != null)
			OnAdsFailed();
	}
}
