// Stand-in for the Heyzap ads SDK's entry class (Heyzap.HeyzapAds): prints what it is asked as `[ads] …`.
using UnityEngine;

namespace Heyzap
{
	public class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
			Debug.Log("[ads] Start " + publisherId + " " + options);
		}

		public static void ShowMediationTestSuite()
		{
			Debug.Log("[ads] ShowMediationTestSuite");
		}
	}
}
