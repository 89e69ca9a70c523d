/*
 * Android billing backend that relays the native purchase manager's events into InappMgr. Init
 * registers the SKU of each InappMgr product and loads the store. Once billing setup succeeds,
 * product details are requested; when that succeeds, InappMgr is marked initialized and each owned
 * purchase's SKU is forwarded to it. Successful purchases and consumptions are forwarded with
 * their SKU and developer payload. The static restore flag limits the restore-complete message to
 * a refresh started by ResetInapp.
 */
using UnityEngine;

public class InAppAndroid_Native : InAppBase
{
    /// <summary>
    /// Static, so every instance shares it. ResetInapp sets it, and the next successful product
    /// retrieval shows the message and clears it.
    /// </summary>
    public static bool m_isRestore = false;

	

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means the handlers fire only while the
	/// component is enabled, and they do not pile up across re-enables.
	/// </summary>
	void OnEnable() {
		AndroidInAppPurchaseManager.ActionProductPurchased 	+= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed 	+= OnProductConsumed;
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished +=  OnBillingConnected;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished +=  OnRetrieveProductsFinised;
				


	}
	
	void OnDisable() {
		AndroidInAppPurchaseManager.ActionProductPurchased 	-= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed 	-= OnProductConsumed;
		
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -=  OnBillingConnected;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -=  OnRetrieveProductsFinised;


	}



	
	//Events 
	void OnBillingConnected(BillingResult result) {		
		// A failed setup stops the chain here, so product details are never retrieved and
		// InappMgr.isInit is left unchanged.
		if(result.IsSuccess) {
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
		} 
	}


    private void OnRetrieveProductsFinised(BillingResult result)
    {
		if(result.IsSuccess) {
            InappMgr.Instance.isInit = true;
			foreach(GooglePurchaseTemplate p in AndroidInAppPurchaseManager.Instance.Inventory.Purchases) {
                InappMgr.Instance.OnRetrieveProductsFinised(p.SKU);
			}

            if (m_isRestore)
            {
                m_isRestore = false;
                AndroidMessage.Create(string.Empty, "YOUR PHRCHASES WERE SUCCESSFULLY RESTORED");
            }
		}
	}
	
	
	private void OnProductPurchased(BillingResult result) {
		
		if(result.IsSuccess) {
            // The payload passed on is the one sent with the purchase request, which
            // SuccsesPurchase takes from InappMgr.getChecking.
            InappMgr.Instance.OnProductPurchased(result.Purchase.SKU, result.Purchase.DeveloperPayload);
		}
	}

	private void OnProductConsumed(BillingResult result) {			
		if(result.IsSuccess) {
            InappMgr.Instance.OnProductConsumed(result.Purchase.SKU, result.Purchase.DeveloperPayload);
		} else {
			AndroidMessage.Create ("Product Cousume Failed", result.Purchase.ToString() + " " + result.Message);
		}
	}

    /// <summary>
    /// Ownership is judged only from the inventory loaded by the last product retrieval, using a
    /// case-sensitive SKU comparison.
    /// </summary>
    public override bool IsHave(string _sku)
    {
        foreach (GooglePurchaseTemplate p in AndroidInAppPurchaseManager.Instance.Inventory.Purchases)
        {
            if (0 == string.Compare(_sku, p.SKU))
            {
                return true;
            }
        }

        return false;
    }

    public override void Init()
    {
        foreach (InappComponent com in InappMgr.Instance.getInappList)
        {
            AndroidInAppPurchaseManager.Instance.AddProduct(com.getSku);
        }
        
        AndroidInAppPurchaseManager.Instance.LoadStore();
    }

    public override void ResetInapp()
    {
        base.ResetInapp();

        m_isRestore = true;
        AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
    }

    public override void SuccsesPurchase(string _strSku)
    {
        if (null == _strSku)
        {
            return;
        }

        AndroidInAppPurchaseManager.Instance.Purchase(_strSku, InappMgr.Instance.getChecking);
    }

    public override void ConsumeProduct(string _cashConsume)
    {
        if (null == _cashConsume)
        {
            return;
        }
        
        // A consume is requested only for SKUs that the inventory lists as purchased; otherwise an
        // error dialog is shown and no consumed event follows.
        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(_cashConsume))
        {
            AndroidInAppPurchaseManager.Instance.Consume(_cashConsume);
        }
        else
        {
            AndroidMessage.Create("Error", "You do not own product to consume it ");
        }

    }
	
}
