// Stand-in for the Stan's Assets billing plugin: setup and product retrieval succeed with an empty inventory; a purchase fails.
using System;
using System.Collections.Generic;

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;

	// Store record for the host and tests.
	public static List<string> purchaseRequests = new List<string>();
	public static List<string> consumed = new List<string>();

	public static void Reset()
	{
		Client = new AndroidInAppPurchaseManager();
		ActionBillingSetupFinished = null;
		ActionRetrieveProducsFinished = null;
		ActionProductPurchased = null;
		purchaseRequests.Clear();
		consumed.Clear();
	}

	// Only a test's own call puts a purchase into the inventory.
	public static void AddTestPurchase(GooglePurchaseTemplate purchase)
	{
		Client.Inventory.Purchases.Add(purchase);
	}

	public bool IsConnected { get; private set; }
	public bool IsInventoryLoaded { get; private set; }
	public AndroidInventory Inventory = new AndroidInventory();

	public void Connect()
	{
		IsConnected = true;
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(true, null));
	}

	public void RetrieveProducDetails()
	{
		// No products are fetched: the inventory counts as loaded whenever Connect ran first,
		// while the plugin asks Google Play for the listed SKUs.
		IsInventoryLoaded = IsConnected;
		if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(IsConnected, null));
	}

	public void Purchase(string SKU, string developerPayload)
	{
		purchaseRequests.Add(SKU);
		if (ActionProductPurchased != null) ActionProductPurchased(new BillingResult(false, null));
	}

	public void Consume(string SKU)
	{
		// Consuming only drops the item from this local inventory; nothing goes to Google Play,
		// which the plugin asks to consume the purchase.
		GooglePurchaseTemplate p = Inventory.Purchases.Find(x => x.SKU == SKU);
		if (p == null)
			return;
		Inventory.Purchases.Remove(p);
		consumed.Add(SKU);
	}
}

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult
{
	public bool IsSuccess;
	public GooglePurchaseTemplate Purchase;
	public BillingResult(bool success, GooglePurchaseTemplate purchase) { IsSuccess = success; Purchase = purchase; }
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string OriginalJson;
	public string Signature;
}

public class AndroidNativeSettings
{
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
	public string base64EncodedPublicKey = "";	// no key is shipped with the stand-in
}
