/*
 * A serializable record of a purchase's identifiers, quantity and dates, all held as strings.
 */
using UnityEngine;

namespace eldetec
{
	[System.Serializable]
	public class JSONValidationPurchaseData
	{
		public string bundleId;
		public string orderId;
		public string transactionId;
		public string productId;
		public string purchaseDate;
		public string quantity;
		public string expirationDate;
	}
}
