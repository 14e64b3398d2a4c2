/*
 * Runs in-app purchases on Android and iOS through each platform's purchase manager and turns
 * completed purchases into in-game rewards. Start registers callbacks and loads the store, and
 * __storeStatus tracks the progress. On Android a successful purchase is consumed first, and the
 * consume callback grants the reward; on iOS a purchased or restored transaction grants it
 * directly. Both paths end in ProcessTransaction, which adds currency and lives, shows a
 * confirmation popup, saves the transaction and sends an analytics event. Awake stores the latest
 * instance in Instance.
 */
using UnityEngine;
using System;

public class IAPManager : MonoBehaviour {

	//SINGLETON PATTERN
	public static IAPManager Instance;
	
	//=========================================================================
	// ATTRIBUTES
	//=========================================================================

	protected enum StoreStatus {
		None = 0,
		InitStarted = 1,
		InitOk = 2,
		InitFailed = 3
	}
	/// <summary>
	/// Starts at None, the enum's default value. InitializeStore proceeds only from None, so a
	/// second call just logs; the status then ends at InitOk or InitFailed.
	/// </summary>
	protected StoreStatus __storeStatus;


	//=========================================================================
	// SINGLETON PATTERN
	//=========================================================================
	
	void Awake ()
	{
		Instance = this;
	}
	
	//=========================================================================
	// INIT
	//=========================================================================
	
	void Start () {
		InitializeStore();
	}

	protected void InitializeStore ()
	{
		if(__storeStatus == StoreStatus.None)
		{
			
			Debug.Log("[IAPManager] INIT STORE: starting...");
			__storeStatus = StoreStatus.InitStarted;
			
			if(GameConfig.IsAndroid())
			{
				// Plain assignment replaces any handlers these delegates already hold rather than
				// adding to them.
				AndroidInAppPurchaseManager.ActionProductPurchased = OnAndroidProductPurchased;
				AndroidInAppPurchaseManager.ActionProductConsumed = OnAndroidProductConsumed;
				AndroidInAppPurchaseManager.ActionBillingSetupFinished = OnAndroidInitComplete;
				AndroidInAppPurchaseManager.instance.loadStore("YOUR_GOOGLE_PLAY_LICENSE_KEY");
			}
			else if(GameConfig.IsIOS())
			{
				IOSInAppPurchaseManager.instance.OnStoreKitInitComplete = OnIOSInitComplete;
				IOSInAppPurchaseManager.instance.OnTransactionComplete = OnIOSProductPurchased;
				IOSInAppPurchaseManager.instance.loadStore();
			}
			else
			{
				Debug.Log("[IAPManager] INIT STORE: failed: not Android or iOS!");
				__storeStatus = StoreStatus.InitFailed;
			}
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: can't start => too early or already done!");
		}
	}
	
	//=========================================================================
	// CALLBACKS
	//=========================================================================
	
	protected void OnAndroidInitComplete (BillingResult _result)
	{
		// The setup callback removes itself, so it handles a single result.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnAndroidInitComplete;
		if(_result.isSuccess)
		{
			__storeStatus = StoreStatus.InitOk;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnAndroidRetrieveProductsFinished;
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: failed: " + _result.response.ToString() + " / " + _result.message);
			__storeStatus = StoreStatus.InitFailed;
		}
	}

	protected void OnAndroidRetrieveProductsFinished (BillingResult _result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnAndroidRetrieveProductsFinished;
			
		if(_result.isSuccess)
		{
			//MONETIZE
			foreach (GooglePurchaseTemplate _purchase in AndroidInAppPurchaseManager.instance.inventory.purchases)
			{
				AndroidInAppPurchaseManager.instance.consume(_purchase.SKU);
			}
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: Retrieve Products finished error: " + _result.response.ToString() + " / " + _result.message);
		}
	}

	protected void OnIOSInitComplete (ISN_Result _result)
	{
		IOSInAppPurchaseManager.instance.OnStoreKitInitComplete -= OnIOSInitComplete;
		if(_result.IsSucceeded)
		{
			__storeStatus = StoreStatus.InitOk;
			Debug.Log("[IAPManager] INIT STORE: OK, available products count: " + IOSInAppPurchaseManager.instance.products.Count);
		}
		else
		{
			Debug.Log("[IAPManager] INIT STORE: failed: " + _result.error.code + " / " + _result.error.description);
			__storeStatus = StoreStatus.InitFailed;
		}
	}
	
	//=========================================================================
	// PURCHASE PRODUCT
	//=========================================================================
	
	public void TryRealPurchase (string _productId)
	{
		if(GameConfig.IsAndroid())
		{
			AndroidInAppPurchaseManager.instance.purchase(_productId);
		}
		else if(GameConfig.IsIOS())
		{
			IOSInAppPurchaseManager.instance.buyProduct(_productId);
		}
		else{
			// Outside Android and iOS no purchase is made; the pack buttons are only unlocked
			// again.
			SB_BuyYRDPack.UnlockYRDPackButtons();
		}
	}

	protected void OnAndroidProductPurchased (BillingResult _result)
	{
		
		// The buttons are unlocked before the result is checked, so they come back on success and
		// on failure alike.
		SB_BuyYRDPack.UnlockYRDPackButtons();
			
		if(_result.isSuccess)
		{ //success
			// No reward is granted here; it comes from the consume callback.
			AndroidInAppPurchaseManager.instance.consume(_result.purchase.SKU);
		}
		else
		{ //failed
			Debug.Log("[IAPManager] - Product Purchase Failed");

		}
	}
		
	protected void OnAndroidProductConsumed (BillingResult _result)
	{
		string _productId = _result.purchase.SKU;

		// If the product details are missing, the transaction is still processed with a total of 0
		// and an empty currency. A failed parse also leaves the total at 0.
		float totalPrice = 0;
		string currency = string.Empty;
		GoogleProductTemplate product = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(_productId);

		if (product != null) {
			currency = product.priceCurrencyCode;
			bool isSuccess = float.TryParse(product.priceAmountMicros, out totalPrice);
			if (isSuccess) {
				// Prices arrive in micros: "1990000" parses to 1990000 and becomes 1.99.
				totalPrice = totalPrice / 1000000;
			} else {
				Debug.LogError ("[IAPManager] Error parsing Price string to float");
			}
		}
		

		ProcessTransaction (_result.purchase.orderId, _productId, totalPrice, currency, _result.purchase.originalJson, _result.purchase.signature);
	}
		
	protected void OnIOSProductPurchased (IOSStoreKitResponse _result)
	{

		SB_BuyYRDPack.UnlockYRDPackButtons();
			
		Debug.Log("[IAPManager] OnTransactionComplete: " + _result.productIdentifier);
		Debug.Log("[IAPManager] OnTransactionComplete: state: " + _result.state);
			
		// Restored transactions are rewarded like new purchases. Deferred and Failed grant
		// nothing.
		switch (_result.state) {
			
			case InAppPurchaseState.Purchased:
				OnIOSProductConsumed(_result);
				break;
			case InAppPurchaseState.Restored:
				OnIOSProductConsumed(_result);
				break;
			case InAppPurchaseState.Deferred:
				break;
			case InAppPurchaseState.Failed:
				Debug.Log("[IAPManager] Transaction failed with error, code: " + _result.error.code);
				Debug.Log("[IAPManager] Transaction failed with error, description: " + _result.error.description);
				break;
		}
	}
		
	protected void OnIOSProductConsumed (IOSStoreKitResponse _result)
	{
		string _productId = _result.productIdentifier;
		
		float itemsPrice = 0f;
		float localizedPrice = 0f;
		string currency = string.Empty;
		IOSProductTemplate product = IOSInAppPurchaseManager.instance.GetProductById(_productId);

		
		if (product != null) {
			currency = product.currencyCode;
			// The localized price is parsed without a check and stays 0 on failure. It is passed
			// on as text in the first extra parameter, with the receipt as the second.
			float.TryParse(product.localizedPrice, out localizedPrice);
			bool isSuccess = float.TryParse(product.price, out itemsPrice);
			if (!isSuccess) {
				Debug.LogError ("[IAPManager] Error parsing Price string to float");
			}
		}

		ProcessTransaction (_result.transactionIdentifier, _productId, itemsPrice, currency, localizedPrice.ToString(), _result.receipt);
	}

	protected void ProcessTransaction(string _orderId, string _productId, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "")
	{
		// Both values are looked up in GameConfig by product id. Lives are added only when the
		// bonus is above zero.
		int reward = GameConfig.IAPGetReward(_productId);
		int liveBonus = GameConfig.IAPGetLiveBonus(_productId);

		YRJourneyApp.Instance.addYRCToUser(reward, _productId);

		if(liveBonus > 0){
			YRJourneyApp.Instance.addUserLives(liveBonus);
		}

		UIScreenPopup.ShowPopupInformation("popup_getmoreyrc_confirmation_title", "popup_getmoreyrc_confirmation_content", "common_main_btn_ok");
		UIController.Instance.HideLoadingIcon();

		// The same extra parameters reach both the saved transaction and the analytics event: the
		// purchase JSON and signature on Android, the localized price and receipt on iOS.
		SaveTransaction (reward, _totalPaid, _currency, _moreParam1, _moreParam2);
		
		AnalyticsManager.Instance.SendIAPEvent(_orderId, _productId, reward, _totalPaid, _currency, _moreParam1, _moreParam2, true);
		
	}

	//********************
	//BACKOFFICE SAVING (new)

	public void SaveTransaction(int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "")
	{
		// Passes the reward and the price data unchanged to the app's bank transaction save.
		YRJourneyApp.Instance.saveBankTransaction(_reward,_totalPaid,_currency,_moreParam1,_moreParam2);
	}
}
