// Stand-in for the native share/alert bridge (MobileBridge.MobileNative): prints each call as `[native] …`.
// An alert's buttons answer, as the native side would, by `send MobileNative OnClickAlert 1` (or 2, 3).
using UnityEngine;

namespace MobileBridge
{
	public class MobileNative
	{
		public static void share(string text, string imagePath)
		{
			Debug.Log("[native] share " + text + " | " + imagePath);
		}

		public static void showAlert(string title, string message, string button1, string button2, string button3)
		{
			Debug.Log("[native] showAlert " + title + " | " + message + " | " + button1 + " | " + button2 + " | " + button3);
		}
	}
}
