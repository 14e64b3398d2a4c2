// Stan's Assets native billing stand-in (Android and iOS stores): the store connects, products and purchases are kept in memory, and every purchase ends unpaid (cancelled / failed) unless a test sets BillingStandIn.AnswersPaid.
using System;
using System.Collections.Generic;

public static class BillingStandIn
{
    //! Set only by a test's own call: purchases then end paid.
    public static bool AnswersPaid;
    static int s_orders;

    internal static string newOrderId() { return (++s_orders).ToString("D6"); }
    internal static string receipt(string orderId, string productId) { return "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + productId + "\",\"purchaseState\":0}"; }
}

// ---- Android (Google Play billing) ----
public class GooglePurchaseTemplate { public string SKU, orderId, originalJson, signature = ""; }
public class GoogleProductTemplate { public string SKU, price, priceAmountMicros, priceCurrencyCode; }

public class BillingResult
{
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;
    public bool isSuccess { get { return response == 0; } }
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) { this.response = response; this.message = message; this.purchase = purchase; }
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
    public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    public GoogleProductTemplate GetProductDetails(string SKU) { return products.Find(p => p.SKU == SKU); }
}

public class AndroidInAppPurchaseManager
{
    public static Action<BillingResult> ActionBillingSetupFinished, ActionRetrieveProducsFinished, ActionProductPurchased, ActionProductConsumed;
    public static readonly AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();
    public AndroidInventory inventory = new AndroidInventory();
    public bool IsInventoryLoaded { get; private set; }

    /// <summary>
    /// The public key is ignored and setup reports success at once, inside this call; the plug-in
    /// answers later, after Google Play replies, and can fail.
    /// </summary>
    public void loadStore(string base64EncodedPublicKey) { ActionBillingSetupFinished?.Invoke(new BillingResult(0, "Setup successful.")); }
    /// <summary>
    /// No products are fetched, so inventory.products stays empty and GetProductDetails gives null
    /// for every SKU.
    /// </summary>
    public void retrieveProducDetails() { IsInventoryLoaded = true; ActionRetrieveProducsFinished?.Invoke(new BillingResult(0, "Inventory refresh done.")); }

    public void purchase(string SKU)
    {
        if (!BillingStandIn.AnswersPaid) { ActionProductPurchased?.Invoke(new BillingResult(1, "User canceled.")); return; }
        string id = "GPA." + BillingStandIn.newOrderId();
        var p = new GooglePurchaseTemplate { SKU = SKU, orderId = id, originalJson = BillingStandIn.receipt(id, SKU) };
        inventory.purchases.Add(p);
        ActionProductPurchased?.Invoke(new BillingResult(0, "Purchase successful.", p));
    }

    //! Only an owned purchase can be consumed.
    public void consume(string SKU)
    {
        GooglePurchaseTemplate p = inventory.purchases.Find(x => x.SKU == SKU);
        if (p == null) return;
        inventory.purchases.Remove(p);
        ActionProductConsumed?.Invoke(new BillingResult(0, "Consume successful.", p));
    }
}

// ---- iOS (StoreKit) ----
public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Error
{
    public int code;
    public string description;
    public ISN_Error(int code, string description) { this.code = code; this.description = description; }
}

public class ISN_Result
{
    public ISN_Error error;
    public bool IsSucceeded { get { return error == null; } }
    public ISN_Result(ISN_Error error = null) { this.error = error; }
}

public class IOSProductTemplate { public string id, price, localizedPrice, currencyCode; }

public class IOSStoreKitResponse
{
    public string productIdentifier, transactionIdentifier, receipt;
    public InAppPurchaseState state;
    public ISN_Error error;
}

public class IOSInAppPurchaseManager
{
    public static readonly IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();
    public Action<ISN_Result> OnStoreKitInitComplete;
    public Action<IOSStoreKitResponse> OnTransactionComplete;
    public List<IOSProductTemplate> products = new List<IOSProductTemplate>();

    /// <summary>
    /// StoreKit init always succeeds at once and loads no products, so GetProductById gives null.
    /// </summary>
    public void loadStore() { OnStoreKitInitComplete?.Invoke(new ISN_Result()); }
    public IOSProductTemplate GetProductById(string id) { return products.Find(p => p.id == id); }

    /// <summary>
    /// The result arrives within this call, before buyProduct returns, not later as from StoreKit.
    /// </summary>
    public void buyProduct(string productId)
    {
        var r = new IOSStoreKitResponse { productIdentifier = productId, state = InAppPurchaseState.Failed, error = new ISN_Error(2, "Payment cancelled.") };
        if (BillingStandIn.AnswersPaid)
        {
            r.state = InAppPurchaseState.Purchased;
            r.error = null;
            r.transactionIdentifier = BillingStandIn.newOrderId();
            r.receipt = BillingStandIn.receipt(r.transactionIdentifier, productId);
        }
        OnTransactionComplete?.Invoke(r);
    }
}
