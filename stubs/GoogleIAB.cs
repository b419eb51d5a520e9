// Stand-in for the Google Play billing plug-in: no store is reached, so a purchase fails (unpaid)
// unless a test's own call has set testPays. It keeps what is owned, so queryInventory reports it
// and consumeProduct consumes it once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase {
	public string productId;

	public override string ToString () { return "purchase " + productId; }
}

public class GoogleSkuInfo {
	public string productId;

	public override string ToString () { return "sku " + productId; }
}

public static class GoogleIABManager {
	public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent, queryInventoryFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
}

public static class GoogleIAB {
	// Only a test sets it.
	public static bool testPays;
	static List<GooglePurchase> owned = new List<GooglePurchase> ();

	public static void init (string publicKey) { Debug.Log ("billing stand-in: no store here, purchases are unpaid"); }

	public static void queryInventory (string[] skus)
	{
		GoogleIABManager.queryInventorySucceededEvent (owned.Where (p => skus.Contains (p.productId)).ToList (), skus.Select (s => new GoogleSkuInfo { productId = s }).ToList ());
	}

	public static void purchaseProduct (string sku, string developerPayload)
	{
		if (!testPays) {
			GoogleIABManager.purchaseFailedEvent ("unpaid: " + sku);
			return;
		}
		GooglePurchase purchase = new GooglePurchase { productId = sku };
		owned.Add (purchase);
		GoogleIABManager.purchaseSucceededEvent (purchase);
	}

	public static void consumeProduct (string sku)
	{
		GooglePurchase purchase = owned.Find (p => p.productId == sku);
		if (purchase == null) return;
		owned.Remove (purchase);
		GoogleIABManager.consumePurchaseSucceededEvent (purchase);
	}
}

namespace Prime31 {
	public static class Utils {
		public static void logObject (object o) { Debug.Log (o is System.Collections.IEnumerable list ? "[" + string.Join (", ", list.Cast<object> ()) + "]" : o); }
	}
}
