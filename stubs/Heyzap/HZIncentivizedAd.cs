// Stand-in for Heyzap's rewarded (incentivized) video (the ad network is not available here): every shown video is watched to the end.
using UnityEngine;

namespace Heyzap
{
	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Show()
		{
			Debug.Log("[ads] rewarded video shown");
			HZAdRunner.NextFrame(() =>
			{
				Debug.Log("[ads] rewarded video completed");
				if (listener != null) listener("incentivized_result_complete", "default");
			});
		}
	}
}
