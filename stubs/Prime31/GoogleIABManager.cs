// Stands in for Prime31's GoogleIABManager: the events by which Google Play billing answers, raised at once by the GoogleIAB stand-in.
// It also holds the purchases made. There is no store, so the only way a purchase is made is a test's own call to purchaseSucceeded.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		// Never raised: with no store to reach, querying the inventory does not fail.
#pragma warning disable 0067
		public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore 0067
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		// Purchases made and not yet consumed, oldest first.
		static List<GooglePurchase> heldPurchases = new List<GooglePurchase>();

		// For tests only: makes a purchase succeed as if it had been paid. Holds the purchase and raises purchaseSucceededEvent.
		// Nothing in the host or the game calls it.
		public static void purchaseSucceeded (GooglePurchase purchase)
		{
			if (purchase == null)
				throw new ArgumentNullException("purchase");

			heldPurchases.Add(purchase);
			Action<GooglePurchase> handler = purchaseSucceededEvent;
			if (handler != null)
				handler(purchase);
		}

		internal static void answerQueryInventory ()
		{
			Action<List<GooglePurchase>, List<GoogleSkuInfo>> handler = queryInventorySucceededEvent;
			if (handler != null)
				handler(new List<GooglePurchase>(heldPurchases), new List<GoogleSkuInfo>());
		}

		internal static void answerPurchaseFailed (string error)
		{
			Action<string> handler = purchaseFailedEvent;
			if (handler != null)
				handler(error);
		}

		// Consumes the oldest held purchase of sku, or says that there is none.
		internal static void answerConsume (string sku)
		{
			GooglePurchase purchase = heldPurchases.Find(p => p.productId == sku);
			if (purchase == null)
			{
				Action<string> failed = consumePurchaseFailedEvent;
				if (failed != null)
					failed("no purchase of " + sku + " is held, so there is nothing to consume");
				return;
			}

			heldPurchases.Remove(purchase);
			Action<GooglePurchase> succeeded = consumePurchaseSucceededEvent;
			if (succeeded != null)
				succeeded(purchase);
		}
	}
}
