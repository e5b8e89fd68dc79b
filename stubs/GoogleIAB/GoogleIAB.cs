// Stand-in for Prime31's Google Play In-App Billing plug-in (GoogleIAB): answers as an unpaid store; only a test can make a purchase succeed.
using UnityEngine;
using System.Collections.Generic;

public static class GoogleIAB
{
	// Test side: every call made, e.g. "purchaseProduct(5lives.frogflies)".
	public static List<string> Calls = new List<string>();
	// Test side: the SKU of the last purchaseProduct call (null when none).
	public static string LastPurchase;
	// Test side: the SKUs bought and not consumed.
	public static List<string> Owned = new List<string>();

	static bool succeedNextPurchase;

	// Test only: the next purchaseProduct is paid: it raises purchaseSucceededEvent and the product is owned.
	public static void SucceedNextPurchase()
	{
		succeedNextPurchase = true;
	}

	// Test only: nothing owned, no pending success, no calls kept.
	public static void Reset()
	{
		Calls.Clear();
		Owned.Clear();
		LastPurchase = null;
		succeedNextPurchase = false;
	}

	public static void init(string publicKey)
	{
		Log("init(" + publicKey + ")");
	}

	// Raises queryInventorySucceededEvent with a GoogleSkuInfo per SKU asked and the purchases owned.
	public static void queryInventory(string[] skus)
	{
		Log("queryInventory(" + string.Join(",", skus) + ")");
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string sku in Owned)
			purchases.Add(new GooglePurchase(sku));
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			skuInfos.Add(new GoogleSkuInfo(sku));
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
	}

	public static void consumeProduct(string sku)
	{
		Log("consumeProduct(" + sku + ")");
		Owned.Remove(sku);
	}

	// Unpaid: raises purchaseFailedEvent, unless a test called SucceedNextPurchase.
	public static void purchaseProduct(string sku)
	{
		Log("purchaseProduct(" + sku + ")");
		LastPurchase = sku;
		if (!succeedNextPurchase)
		{
			GoogleIABManager.RaisePurchaseFailed("Billing is unavailable here (no store, nothing paid)");
			return;
		}
		succeedNextPurchase = false;
		if (!Owned.Contains(sku))
			Owned.Add(sku);
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku));
	}

	static void Log(string call)
	{
		Calls.Add(call);
		Debug.Log("GoogleIAB." + call);
	}
}
