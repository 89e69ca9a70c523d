// Stands in for the Android Native plug-in's Google Play billing (AndroidInAppPurchaseManager): answers unpaid.
using System;
using System.Collections.Generic;

public class GooglePurchaseTemplate
{
    public string SKU { get; private set; }
    public string DeveloperPayload { get; private set; }

    public GooglePurchaseTemplate(string _sku, string _developerPayload)
    {
        SKU = _sku;
        DeveloperPayload = _developerPayload;
    }

    public override string ToString()
    {
        return SKU;
    }
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> Purchases { get; private set; } = new List<GooglePurchaseTemplate>();

    public bool IsProductPurchased(string _sku)
    {
        return null != Purchases.Find((GooglePurchaseTemplate _find) => _find.SKU == _sku);
    }
}

public class BillingResult
{
    public bool IsSuccess { get; private set; }
    public GooglePurchaseTemplate Purchase { get; private set; }
    public string Message { get; private set; }

    public BillingResult(bool _success, GooglePurchaseTemplate _purchase, string _message)
    {
        IsSuccess = _success;
        Purchase = _purchase;
        Message = _message;
    }
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    /// <summary>What the account owns: nothing, unless a test owns a product.</summary>
    public AndroidInventory Inventory { get; private set; } = new AndroidInventory();

    /// <summary>
    /// The SKU is dropped here, while the plug-in adds it to the products that LoadStore asks
    /// Google Play about.
    /// </summary>
    public void AddProduct(string _sku)
    {
    }

    /// <summary>Setup succeeds with the products asked for.</summary>
    public void LoadStore()
    {
        BillingResult result = new BillingResult(true, null, "Setup successful");
        AN_Callbacks.Later(() => { if (null != ActionBillingSetupFinished) ActionBillingSetupFinished(result); });
    }

    /// <summary>
    /// Reports success but adds no product details to the inventory, while the plug-in fills them
    /// in from Google Play.
    /// </summary>
    public void RetrieveProducDetails()
    {
        BillingResult result = new BillingResult(true, null, "Inventory loaded");
        AN_Callbacks.Later(() => { if (null != ActionRetrieveProducsFinished) ActionRetrieveProducsFinished(result); });
    }

    /// <summary>No payment can be made here: every purchase fails.</summary>
    public void Purchase(string _sku, string _developerPayload)
    {
        BillingResult result = new BillingResult(false, new GooglePurchaseTemplate(_sku, _developerPayload), "Purchase not paid");
        AN_Callbacks.Later(() => { if (null != ActionProductPurchased) ActionProductPurchased(result); });
    }

    /// <summary>Consumes an owned product (it leaves the inventory), else fails.</summary>
    public void Consume(string _sku)
    {
        GooglePurchaseTemplate owned = Inventory.Purchases.Find((GooglePurchaseTemplate _find) => _find.SKU == _sku);
        Inventory.Purchases.Remove(owned);
        BillingResult result = new BillingResult(null != owned, owned ?? new GooglePurchaseTemplate(_sku, null), null != owned ? "Consumed" : "Item not owned");
        AN_Callbacks.Later(() => { if (null != ActionProductConsumed) ActionProductConsumed(result); });
    }

    /// <summary>Test only: the account owns the product, bought with this developer payload.</summary>
    public void TestOnly_OwnProduct(string _sku, string _developerPayload)
    {
        Inventory.Purchases.Add(new GooglePurchaseTemplate(_sku, _developerPayload));
    }
}
