/*
 * Runs Google Play in-app billing as event-driven steps. Start registers handlers for the
 * purchase, restore and connect events, then connects. A successful setup fetches product details
 * and broadcasts InAppInventoryLoaded with the outcome. Purchases, restores and unconsumed items
 * already in the inventory all end in ConsumePurchaseItem. That method sends the receipt to
 * PlayFab, checks the signature locally, grants through PurchaseItemResult only for a signature
 * not seen before, and consumes the item. Each billing callback unsubscribes itself first, so one
 * subscription serves one request.
 */
using UnityEngine;
/// <summary>
/// 구글 인앱결재 관련 스크립트 입니다.
/// </summary>
public class KiwiAOS_Purchase : MonoBehaviour
{
	public static bool IsConnected
	{
		get
		{
			return AndroidInAppPurchaseManager.Client.IsConnected;
		}
	}

	public static bool IsInventoryLoaded
	{
		get
		{
			return AndroidInAppPurchaseManager.Client.IsInventoryLoaded;
		}
	}

	private void Start()
	{
		EventManager.AddListener<string>(Kiwi_Common.EVENT.PurchaseItem, PurchaseItem);
		EventManager.AddListener(Kiwi_Common.EVENT.RestoreItem, RestoreItem);
		EventManager.AddListener(Kiwi_Common.EVENT.InAppConnect, Connect);
		Connect();
	}

	void Connect()
	{
		// ActionBillingSetupFinished removes itself on the first setup result, so each Connect,
		// including one from InAppConnect, pairs with a single callback.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += ActionBillingSetupFinished;
		AndroidInAppPurchaseManager.Client.Connect();
	}

	void ActionBillingSetupFinished(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= ActionBillingSetupFinished;
		if (result.IsSuccess)
		{
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += ResponseProductDetails;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
	}

	void ResponseProductDetails(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= ResponseProductDetails;
		EventManager.Broadcast(Kiwi_Common.EVENT.InAppInventoryLoaded, result.IsSuccess);
	}

	void RestoreItem()
	{
		EventManager.Broadcast(LoadingUI.EVENT.SHOW);
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += ResponseRestoreItem;
		AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
	}

	void ResponseRestoreItem(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= ResponseRestoreItem;
		EventManager.Broadcast(LoadingUI.EVENT.HIDE);
		if (result == null)
			return;
		//이미 구매 
		if (result.IsSuccess && AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count > 0)
		{
			// Only the first inventory purchase is handled per restore call.
			ConsumePurchaseItem(AndroidInAppPurchaseManager.Client.Inventory.Purchases[0]);
		}
	}

	void PurchaseItem(string SKU)
	{
		// If the inventory already holds a purchase of this SKU, for example one left unconsumed
		// earlier, it is consumed instead of being bought again, and no loading UI is shown.
		GooglePurchaseTemplate GooglePurchaseTemplate = GetNeedConsumeItem(SKU);
		if (GooglePurchaseTemplate == null)
		{
			EventManager.Broadcast(LoadingUI.EVENT.SHOW);
			AndroidInAppPurchaseManager.ActionProductPurchased += ActionProductPurchased;
			AndroidInAppPurchaseManager.Client.Purchase(SKU, "nextdoors");
		}
		else
		{
			ConsumePurchaseItem(GooglePurchaseTemplate);
		}
	}

	GooglePurchaseTemplate GetNeedConsumeItem(string SKU)
	{
		if (AndroidInAppPurchaseManager.Client.Inventory == null)
			return null;
		GooglePurchaseTemplate item = AndroidInAppPurchaseManager.Client.Inventory.Purchases.Find(GooglePurchaseTemplate => GooglePurchaseTemplate.SKU == SKU);
		return item;
	}

	void ActionProductPurchased(BillingResult result)
	{
		EventManager.Broadcast(LoadingUI.EVENT.HIDE);
		AndroidInAppPurchaseManager.ActionProductPurchased -= ActionProductPurchased;
		if (result == null)
			return;
		if (result.Purchase == null)
			return;
		if (result.IsSuccess)
		{
			ConsumePurchaseItem(result.Purchase);
		}
	}

	//영수증 검증
	public void ConsumePurchaseItem(GooglePurchaseTemplate purchase){
		PlayFabBase.Instance.RequestValidateGooglePlayPurchase(purchase.OriginalJson, purchase.Signature);
		GoogleSignatureVerify googleSignatureVerify = new GoogleSignatureVerify(AndroidNativeSettings.Instance.base64EncodedPublicKey);
		if (googleSignatureVerify.Verify(purchase.OriginalJson, purchase.Signature))
		{
			// The signature is the key in obscured prefs. If it is present, the item was granted
			// before, so a restore notice is shown instead of granting it again. In both branches
			// the purchase is then consumed.
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(purchase.Signature))
			{
				KiwiDefines.Popup(NoticePopup.TYPE.Confirm, KiwiDefines.GetLocalization(KiwiDefines.CSVFormat(KiwiDefines.CSV.Base_Restore)));
			}
			else
			{
				EventManager.Broadcast<string>(Kiwi_Common.EVENT.PurchaseItemResult, purchase.SKU);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(purchase.Signature, "ok");
			}
			AndroidInAppPurchaseManager.Client.Consume(purchase.SKU);
		}
	}
}
