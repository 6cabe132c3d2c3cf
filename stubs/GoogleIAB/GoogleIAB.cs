// Stand-in for the Google Play billing plug-in. No store is reached: it answers on the next
// frame from the SKU list it is given, and purchases go unpaid; owned products and paying are
// set only by a test's own call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>The store's products, ids and prices.</summary>
	public static List<GoogleSkuInfo> Store = new List<GoogleSkuInfo>();
	public static List<string> Owned = new List<string>();
	public static bool Pays;

	public static void init(string publicKey)
	{
		Engine.Post(() => GoogleIABManager.billingSupportedEvent?.Invoke());
	}

	public static void queryInventory(string[] skus)
	{
		Engine.Post(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(
			Owned.Where(skus.Contains).Select(id => new GooglePurchase { productId = id }).ToList(),
			Store.Where(s => skus.Contains(s.productId)).ToList()));
	}

	public static void purchaseProduct(string sku)
	{
		Engine.Post(() =>
		{
			if (!Pays) { GoogleIABManager.purchaseFailedEvent?.Invoke("Payment declined: no payment was made."); return; }
			Owned.Add(sku);
			GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		});
	}

	public static void consumeProduct(string sku)
	{
		Engine.Post(() => Owned.Remove(sku));
	}

	internal static void Reset()
	{
		Store.Clear(); Owned.Clear(); Pays = false;
		GoogleIABManager.billingSupportedEvent = null; GoogleIABManager.billingNotSupportedEvent = null;
		GoogleIABManager.queryInventorySucceededEvent = null; GoogleIABManager.queryInventoryFailedEvent = null;
		GoogleIABManager.purchaseSucceededEvent = null; GoogleIABManager.purchaseFailedEvent = null;
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId, price;
	public override string ToString() => productId + " " + price;
}
