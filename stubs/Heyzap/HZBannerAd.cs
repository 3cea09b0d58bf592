// Stand-in for Heyzap's banner ad (the ad network is not available here).
using UnityEngine;

namespace Heyzap
{
	public class HZBannerAd
	{
		public static void Show()
		{
			Debug.Log("[ads] banner shown");
		}

		public static void Hide()
		{
			Debug.Log("[ads] banner hidden");
		}
	}
}
