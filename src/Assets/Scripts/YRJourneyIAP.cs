/*
 * Runs in-app purchases for consumable packs, either through the platform store or through a web
 * checkout order created by a server function. initializePurchasing registers products and starts
 * store setup, and the store later calls OnInitialized or OnInitializeFailed. buyProduct starts a
 * purchase and guards it with a shared in-progress flag. Store results come back through
 * ProcessPurchase or OnPurchaseFailed, and web orders come back through the server callback, the
 * web view callback and finishBoacompraOrder. Every path hands its result to
 * YRJourneyApp.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using MiniJSON;

/// <summary>
/// Acts as the store listener, so the store calls OnInitialized, OnInitializeFailed,
/// ProcessPurchase and OnPurchaseFailed on this component.
/// </summary>
public class YRJourneyIAP : MonoBehaviour, IStoreListener {


    // AWS lambda
    protected const string LAMBDA_FUNC_ORDER_BOA_CREATE = "order_boa_create";
    /// <summary>
    /// Function names and parameter keys for the server calls; startBoacompraOrder builds its
    /// request from them and finishBoacompraOrder sends only the order id key.
    /// </summary>
    protected const string LAMBDA_FUNC_ORDER_BOA_FINISH = "order_boa_finish";
    protected const string LAMBDA_ORDER_PARAM_CURRENCY = "currency_code";
    protected const string LAMBDA_ORDER_PARAM_DESCRIPTION = "order_description";
    protected const string LAMBDA_ORDER_PARAM_AMOUNT = "amount";
    protected const string LAMBDA_ORDER_PARAM_USER_EMAIL = "client_email";
    protected const string LAMBDA_ORDER_PARAM_USER_ID = "yrid";
    protected const string LAMBDA_ORDER_PARAM_GAME_ID = "game_id";
    protected const string LAMBDA_ORDER_PARAM_PRODUCT_ID = "product_id";
    protected const string LAMBDA_ORDER_PARAM_REWARD = "reward";
    protected const string LAMBDA_ORDER_PARAM_ORDER_ID = "order_id";
    protected const string LAMBDA_ORDER_RET_URL = "url";


    /// <summary>
    /// Assigned in Awake, so if more than one component awakes, the last one becomes the shared
    /// instance.
    /// </summary>
    public static YRJourneyIAP Instance = null;

    /// <summary>
    /// Both stay null until OnInitialized stores them, and isInitialized requires both, so every
    /// lookup and purchase is refused before the store reports success.
    /// </summary>
    protected IStoreController __controller = null;
    protected IExtensionProvider __extensions = null;

    /// <summary>
    /// Blocks a second purchase while one is open. buyProduct sets it, and ProcessPurchase,
    /// OnPurchaseFailed and the order-creation callback clear it.
    /// </summary>
    protected bool __purchaseInProgress = false;




    // --------------------------------------------------------------------------------
    // Init
    // --------------------------------------------------------------------------------
    void Awake() {
        // Runs before any other code can reach the class through Instance.
        Instance = this;
    }


    /// <summary>
    /// Returns the store's formatted price, or an empty string when the store is not ready or the
    /// id is unknown, because getProduct returns null in both cases.
    /// </summary>
    public string getPackageRealPrice(string _packId) {
        Product _product = getProduct(_packId);
        if (_product != null) {
            return _product.metadata.localizedPriceString;
        }

        return "";
    }

    

    // --------------------------------------------------------------------------------
    // IAPs
    // --------------------------------------------------------------------------------
    protected bool isInitialized() {
        // Both store objects arrive together in OnInitialized, so checking both gives the same
        // answer as checking one.
        return (this.__controller != null && this.__extensions != null);
    }


    /// <summary>
    /// Every id is registered as Consumable, so each purchase can be bought again. Once
    /// OnInitialized has run, further calls return immediately.
    /// </summary>
    public void initializePurchasing(List<string> _packages) {
        
        // If we are already initialized, do nothing
        if (isInitialized()) {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        Debug.Log("[YRJourneyIAP] Init IAP packages... " + _packages.Count + " packages available");

        for (int i = 0; i < _packages.Count; i++) {
            builder.AddProduct(_packages[i], ProductType.Consumable);
        }
        
        // Setup is asynchronous and reports back through OnInitialized or OnInitializeFailed on
        // this object.
        UnityPurchasing.Initialize(this, builder);
    }
    
    
    public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions) {
        
        Debug.Log("[YRJourneyIAP] Init OK");
        
        // Storing both objects makes isInitialized true, which lets getProduct and buyProduct work
        // from now on.
        this.__controller = _controller;
        this.__extensions = _extensions;
    }
    
    
    /// <summary>
    /// Only logs the reason. The store objects stay null, so getProduct returns null and buyProduct
    /// returns false afterwards.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason _error) {
        Debug.Log("Billing failed to initialize!");
        
        switch (_error)
        {
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log("Billing disabled!");
                break;
                
            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log("No products available for purchase!");
                break;
                
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
        }
    }


    /// <summary>
    /// Returns null before initialization; otherwise the lookup result is passed through, and
    /// buyProduct checks it for null.
    /// </summary>
    public Product getProduct(string _code) {
        if (!isInitialized()) {
            return null;
        }

        return this.__controller.products.WithID(_code);
    }

    
    // called when purchase is OK
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _event) {
        // Logs the product id and the raw receipt.
        Debug.Log("Purchase OK: " + _event.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + _event.purchasedProduct.receipt);

        // Cleared before validation, so a new purchase can start even if the rest of this method
        // runs into problems.
        this.__purchaseInProgress = false;

        // Validate Receipt
        bool _is_valid = true;
        // In the editor no validation runs and the receipt counts as valid.
        if(!GameConfig.IsEditor()) {
            // The validator checks the receipt against the store key data and this app's bundle
            // identifier.
            var _validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);

            try {
                // On Google Play, result will have a single product Id.
                // On the Mac AppStore, result will be different for each product.
                IPurchaseReceipt[] result = _validator.Validate(_event.purchasedProduct.receipt);
                
                // Reaching this line means Validate did not throw; the fields below are only
                // logged.
                Debug.Log("Receipt is valid. Contents:");
                foreach (IPurchaseReceipt item in result) {
                    Debug.Log(item.productID);
                    Debug.Log(item.purchaseDate);
                    Debug.Log(item.transactionID);

                    // A receipt item is checked against both store types, and only the
                    // store-specific fields of the type that matches are logged.
                    GooglePlayReceipt google = item as GooglePlayReceipt;
                    if(null != google) {
                        Debug.Log(google.purchaseState);
                        Debug.Log(google.purchaseToken);
                    }

                    AppleInAppPurchaseReceipt apple = item as AppleInAppPurchaseReceipt;
                    if(null != apple) {
                        Debug.Log(apple.originalTransactionIdentifier);
                        Debug.Log(apple.cancellationDate);
                        Debug.Log(apple.quantity);
                    }
                }
            } catch (IAPSecurityException) {
                // An invalid receipt does not stop processing: the transaction is still forwarded
                // below with the valid flag set to false.
                Debug.Log("Invalid receipt, not unlocking content");
                _is_valid = false;
            }
        }


        // information needed to process the transaction
        string _order_id = _event.purchasedProduct.transactionID;
        string _product_id = _event.purchasedProduct.definition.id;
        // The decimal store price is cast to float to match processIAPTransaction.
        float _total = (float)_event.purchasedProduct.metadata.localizedPrice;
        string _currency = _event.purchasedProduct.metadata.isoCurrencyCode;

        // These stay empty on platforms other than Android and iOS, and on Android when the
        // receipt does not parse.
        string _server_price = string.Empty;
        string _server_signature = string.Empty;
        string _server_data = string.Empty;

        // get data
        bool _is_production = true;

        // On Android the receipt is JSON whose "Payload" value is itself a JSON string. Its "json"
        // and "signature" fields become the server price and signature.
        if (GameConfig.IsAndroid()) {
            string _payload = _event.purchasedProduct.receipt;

            Dictionary<string, object> _dict = (Dictionary<string, object>)Json.Deserialize(_payload);
            if (_dict != null) {
                string _store = (string)_dict["Store"];
                string _payload_data = (string)_dict["Payload"];
                Dictionary<string, object> _dict2 = (Dictionary<string, object>)Json.Deserialize(_payload_data);

                _server_price = (string)_dict2["json"];
                _server_signature = (string)_dict2["signature"];
            }
            else {
                Debug.LogError("Error while reading the Android receipt");
            }
        }
        else if (GameConfig.IsIOS()) {
            // On iOS the formatted price and the whole receipt are sent instead.
            _server_price = _event.purchasedProduct.metadata.localizedPriceString;
            _server_signature = _event.purchasedProduct.receipt;
        }

        // call the IAP transaction from the game (validate & finish)
        YRJourneyApp.Instance.processIAPTransaction(_order_id, _product_id, _total, _currency, _server_price, _server_signature, _is_production, true, _is_valid);

        // Complete tells the store the purchase is finished, so it is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }
    

    /// <summary>
    /// Clears the in-progress flag and reports failure to the app whatever the reason was; the
    /// reason is only logged.
    /// </summary>
    public void OnPurchaseFailed(Product _item, PurchaseFailureReason _error) {
        Debug.Log("Purchase failed: " + _item.definition.id);
        Debug.Log(_error);

        this.__purchaseInProgress = false;
        YRJourneyApp.Instance.iapPurchaseOver(false);
    }



    /// <summary>
    /// Returns true only when a purchase has started. The result arrives later through
    /// ProcessPurchase, OnPurchaseFailed or the web order callbacks.
    /// </summary>
    public bool buyProduct(string _productId, string _paymentMethod = "") {

        // Buy the consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.

        if (this.__purchaseInProgress) {
            // Rejected without side effects, so the open purchase keeps the flag.
            Debug.Log("Still purchasing...");
            return false;
        }

        try {
            if (isInitialized()) {
                Product _product = this.__controller.products.WithID(_productId);

                // If the look up found a product for this device's store and that product is ready to be sold ...
                if (_product != null && _product.availableToPurchase) {
                    // Set before either path starts, because both paths finish asynchronously and
                    // clear it in their callbacks.
                    this.__purchaseInProgress = true;

                    // The exact string "boacompra" selects the web checkout; any other value,
                    // including the default empty string, uses the platform store.
                    if (_paymentMethod == "boacompra") {
                        this.startBoacompraOrder(_productId, _product);
                    }
                    else {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", _product.definition.id));
                        this.__controller.InitiatePurchase(_product);
                    }
                    return true;
                }
                else Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
            else Debug.Log("BuyProductID FAIL. Not initialized.");
        }
        catch (System.Exception ex) {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + ex);
        }

        return false;
    }




    protected void startBoacompraOrder(string _productId, Product _product) {

        Debug.Log("[YRJourneyIAP] Starting boacompra order for: " + _product.metadata.localizedTitle + " at " + _product.metadata.localizedPrice + " " + _product.metadata.isoCurrencyCode);

        // We need the price in pennies!
        int _amount = Mathf.RoundToInt((float)_product.metadata.localizedPrice * 100.0f);

        // The reward value is looked up once and reused for analytics and for the order request.
        int _reward_yrc = YRJourneyApp.Instance.getIAPPackageRewardYRC(_productId);
        AnalyticsManager.Instance.IAPBoacompra_start(_productId, _reward_yrc);

        Dictionary<string, string> _params = new Dictionary<string, string>();
        // The currency is fixed here and does not come from the product metadata.
        _params.Add(LAMBDA_ORDER_PARAM_CURRENCY, "BRL");
        _params.Add(LAMBDA_ORDER_PARAM_DESCRIPTION, _product.metadata.localizedTitle);
        // The amount is the rounded cents value computed above. For example, a price of 4.99 gives
        // 4.99 × 100 ≈ 498.99997, which RoundToInt turns into 499 and is sent as "499".
        _params.Add(LAMBDA_ORDER_PARAM_AMOUNT, _amount.ToString());
        _params.Add(LAMBDA_ORDER_PARAM_USER_EMAIL, YRJourneyApp.Instance.getUserEmail());
        _params.Add(LAMBDA_ORDER_PARAM_USER_ID, YRJourneyApp.Instance.getUserId());
        _params.Add(LAMBDA_ORDER_PARAM_GAME_ID, (1).ToString());
        _params.Add(LAMBDA_ORDER_PARAM_PRODUCT_ID, _productId);
        _params.Add(LAMBDA_ORDER_PARAM_REWARD, _reward_yrc.ToString());

        // The call is asynchronous; the lambda runs when the server answers, with error 0 meaning
        // the call succeeded.
        YRJourneyApp.Instance.getAWS().lambdaCall(LAMBDA_FUNC_ORDER_BOA_CREATE, _params,
                                          (int error, string payload) => {
                                              // The flag is cleared and the app is told the
                                              // purchase is over before the reply is checked, so
                                              // this happens on every outcome. Payment completion
                                              // comes in later through finishBoacompraOrder.
                                              this.__purchaseInProgress = false;
                                              YRJourneyApp.Instance.iapPurchaseOver(false);

                                              Debug.Log("[YRJourneyIAP] Ret Lambda: " + error + ", Payload=" + payload);

                                              // The status starts at 0 for success. It becomes -1
                                              // for a failed call, -2 for an empty payload, -3
                                              // when the "url" field is missing and -4 when that
                                              // field is empty.
                                              int _process_ret = 0;
                                              string _url = string.Empty;

                                              if (error == 0) {
                                                  if (!string.IsNullOrEmpty(payload)) {
                                                      var _result = JSONObject.Create(payload);

                                                      if (_result.HasField(LAMBDA_ORDER_RET_URL)) {

                                                          _result.GetField(ref _url, LAMBDA_ORDER_RET_URL);
                                                          if (string.IsNullOrEmpty(_url)) {
                                                              _process_ret = -4;
                                                          }
                                                      }
                                                      else {
                                                          _process_ret = -3; // error on payload result
                                                      }


                                                  }
                                                  else {
                                                      _process_ret = -2; // error on payload
                                                  }
                                              }
                                              else {
                                                  _process_ret = -1; // error on call
                                              }

                                              Debug.Log("[YRJourneyIAP] processing = " + _process_ret + ", url=" + _url);

                                              if (_process_ret == 0) {
                                                  // Only a non-empty checkout URL reaches this line.
                                                  AnalyticsManager.Instance.IAPBoacompra_openWeb(_productId, _reward_yrc);

                                                  // Opens the checkout URL with the second address
                                                  // passed to the web view.
                                                  // startBoacompraOrder_callback is handed over to run
                                                  // when the view closes.
                                                  YRJourneyApp.Instance.loadWebView(_url, "https://billing.boacompra.com", startBoacompraOrder_callback);
                                              }
                                              else {
                                                  Debug.LogError("[YRJourneyIAP] Boacompra error = " + _process_ret);

                                                  // Any non-zero status shows the same generic error
                                                  // popup; the exact code appears only in the log.
                                                  YRJourneyApp.Instance.showPopupInformation("shop_popup_error_title", "shop_popup_error_content", null);

                                              }
                                          }
        );

    }



    /// <summary>
    /// The confirmation message is shown only when the view closed without the user closing it.
    /// Analytics gets the close event either way.
    /// </summary>
    public void startBoacompraOrder_callback(bool _userClosed) {

        if (!_userClosed) {
            YRJourneyApp.Instance.iapShowConfirmationMessage();
        }

        // to analytics
        AnalyticsManager.Instance.IAPBoacompra_closeWeb(_userClosed);
    }




    /// <summary>
    /// The string "boacompra" is passed where the store paths send the server price, and the order
    /// id where they send the signature. The valid flag is fixed to true.
    /// </summary>
    public void finishBoacompraOrder(string _orderId, string _productId, float _totalPaid, string _currency) {

        // final processing
        YRJourneyApp.Instance.processIAPTransaction(_orderId, _productId, _totalPaid, _currency, "boacompra", _orderId, true, false, true);


        // also close the order on the server
        Dictionary<string, string> _params = new Dictionary<string, string>();
        // Only the order id is sent to close the order on the server.
        _params.Add(LAMBDA_ORDER_PARAM_ORDER_ID, _orderId);

        // The reply is only logged, and the transaction above has already been processed whatever
        // this call returns.
        YRJourneyApp.Instance.getAWS().lambdaCall(LAMBDA_FUNC_ORDER_BOA_FINISH, _params,
                                          (int error, string payload) => {
                                              Debug.Log("[YRJourneyIAP] finishBoacompraOrder ret Lambda: " + error + ", Payload=" + payload);

                                              // nothing to do with this one...
                                          }
        );

        // The reward is looked up again here from the product id, not carried over from
        // startBoacompraOrder.
        AnalyticsManager.Instance.IAPBoacompra_payout(_productId, YRJourneyApp.Instance.getIAPPackageRewardYRC(_productId), _totalPaid, _currency);
    }





}
