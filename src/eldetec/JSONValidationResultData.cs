using UnityEngine;

namespace eldetec
{
	/// <summary>
	/// The validation server's answer: status 200 when the receipt is valid, any other status with
	/// its message when it is not; a valid answer carries the purchase it checked.
	/// </summary>
	[System.Serializable]
	public class JSONValidationResultData
	{
		public int status;
		public string message;
		public JSONValidationPurchaseData data;
	}
}
