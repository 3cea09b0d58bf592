// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): prints each event it is sent as `[analytics] …`.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType { Source }

	public enum GAProgressionStatus { Start, Complete, Fail }

	/// <summary>
	/// No event here reaches the GameAnalytics service, unlike the real SDK, which sends each one
	/// there.
	/// </summary>
	public static class GameAnalytics
	{
		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Debug.Log("[analytics] NewResourceEvent " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
		{
			Debug.Log("[analytics] NewProgressionEvent " + progressionStatus + " " + progression01 + " " + score);
		}

		public static void NewDesignEvent(string eventName)
		{
			Debug.Log("[analytics] NewDesignEvent " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Debug.Log("[analytics] NewDesignEvent " + eventName + " " + eventValue);
		}
	}
}
