// Stands in for Prime31's GoogleIAB: the calls into Google Play billing. There is no store here: nothing is ever paid for, and each
// call answers at once through the GoogleIABManager events.
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		// The key is neither checked nor used.
		public static void init (string publicKey)
		{
			Debug.Log("GoogleIAB.init: no store here; billing answers unpaid");
		}

		// Answers with the purchases held (none, unless a test made one) and no sku details.
		public static void queryInventory (string[] skus)
		{
			GoogleIABManager.answerQueryInventory();
		}

		// Always fails: no payment can be made here, so nothing is bought or credited.
		public static void purchaseProduct (string sku, string developerPayload)
		{
			GoogleIABManager.answerPurchaseFailed("no store here: no payment was made for " + sku + ", nothing was bought");
		}

		public static void consumeProduct (string sku)
		{
			GoogleIABManager.answerConsume(sku);
		}
	}
}
