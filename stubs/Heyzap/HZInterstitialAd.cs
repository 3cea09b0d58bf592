// Stand-in for Heyzap's interstitial ad (the ad network is not available here): every shown ad is watched and closed.
using UnityEngine;

namespace Heyzap
{
	public class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			Debug.Log("[ads] interstitial fetched");
		}

		public static void Show()
		{
			Debug.Log("[ads] interstitial shown");
			HZAdRunner.NextFrame(() =>
			{
				Debug.Log("[ads] interstitial closed");
				if (listener != null) listener("hide", "default");
			});
		}
	}
}
