/*
 * Unity IAP backend. Init registers each InappMgr SKU as a non-consumable, under the same ID for
 * Apple and Google. It applies test-store settings and starts UnityPurchasing with this object as
 * the listener. OnInitialized stores the controller and the Apple and Samsung extensions, marks
 * InappMgr initialized and immediately runs a silent restore. A flag serializes purchases;
 * ProcessPurchase or OnPurchaseFailed clears it. Ownership is read from each product's receipt.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

using UnityEngine.Purchasing.Security;

public class Inapp_unity : InAppBase, IStoreListener
{

    IStoreController m_Controller;                          // The Unity Purchasing system.
    IAppleExtensions m_AppleExtensions;
    ISamsungAppsExtensions m_SamsungExtensions;
    bool m_PurchaseInProgress;                              // Gets set to true while a purchase is in progress to avoid issuing parallel purchases.
    bool m_IsSamsungAppsStoreSelected;                      // Platform specific.
    /// <summary>
    /// True only between initialization and the first restore callback. This keeps the automatic
    /// restore silent, while restores requested later show a message.
    /// </summary>
    bool m_isInitResetInapp = false;

    public override void Init()
    {
        var module = StandardPurchasingModule.Instance();
        // Test-store settings: fake store UI mode, Microsoft mock billing, Amazon sandbox JSON and
        // Samsung always-succeed mode.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        
        var builder = ConfigurationBuilder.Instance( module );

        builder.Configure<IMicrosoftConfiguration>().useMockBillingSystem = true;

        foreach (InappComponent com in InappMgr.Instance.getInappList)
        {
            builder.AddProduct(com.getSku, ProductType.NonConsumable, new IDs()
            {
                { com.getSku, AppleAppStore.Name },
                { com.getSku, GooglePlay.Name },
            });
        }

        builder.Configure<IAmazonConfiguration>().WriteSandboxJSON(builder.products);

        builder.Configure<ISamsungAppsConfiguration>().SetMode(SamsungAppsMode.AlwaysSucceed);


        // Decided once here; ResetInapp uses it to choose the Samsung restore over the Apple one.
        m_IsSamsungAppsStoreSelected = (module.androidStore == AndroidStore.SamsungApps);

        UnityPurchasing.Initialize(this, builder );

    }

    public override void SuccsesPurchase(string _sku)
    {
        // A second request while one is pending is dropped, not queued.
        if (m_PurchaseInProgress == true)
        {
            return;
        }

        for (int i = 0; i < m_Controller.products.all.Length; ++i)
        {
            Product p = m_Controller.products.all[i];
            // An SKU that is not among the controller's products starts nothing and leaves the
            // in-progress flag unset.
            if (p.definition.id == _sku)
            {
                // Buy the product using its general identifier. Expect a response either 
                // through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_Controller.InitiatePurchase(p);
                m_PurchaseInProgress = true;
                return;
            }
            
        }
    }


    public override void ResetInapp()
    {
        if (m_IsSamsungAppsStoreSelected)
        {
            m_SamsungExtensions.RestoreTransactions(OnTransactionsRestored);
        }
        else
        {
            // Requires OnInitialized to have run, because the extensions are only assigned there.
            m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        }


    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        m_Controller = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

        m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();

        // On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.
        // On non-Apple platforms this will have no effect; OnDeferred will never be called.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);


        for (int i = 0; i < m_Controller.products.all.Length; ++i)
        {
            Product p = m_Controller.products.all[i];
        }

        InappMgr.Instance.isInit = true;
        m_isInitResetInapp = true;

        // The restore started here uses up the m_isInitResetInapp flag in OnTransactionsRestored,
        // so no message is shown for it.
        ResetInapp();
    }

    /// <summary>
    /// Returns false until the controller and its product list exist. After that, a product counts
    /// as owned when its receipt is present.
    /// </summary>
    public override bool IsHave(string _sku)
    {
        if (null == m_Controller)
        {
            return false;
        }

        if (null == m_Controller.products)
        {
            return false;
        }

        if (null == m_Controller.products.all)
        {
            return false;
        }

        for (int i = 0; i < m_Controller.products.all.Length; ++i)
        {
            Product p = m_Controller.products.all[i];
            if (null == p)
            {
                continue;
            }
            if (p.definition.id == _sku)
            {
                return p.hasReceipt;
            }
        }

        return false;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// A product has been purchased by this user.
        
        m_PurchaseInProgress = false;

        // Complete tells Unity IAP the purchase is finished; nothing is credited in this method.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        m_PurchaseInProgress = false;

        
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                break;
            case InitializationFailureReason.NoProductsAvailable:
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                break;
        }
    }

    public void Awake()
    {
        
    }

	void OnTransactionsRestored (bool success)
	{
        // The flag is read and cleared before the check, so only the first callback after
        // initialization is suppressed. The message is shown whatever the success value.
        bool temp = m_isInitResetInapp;
        m_isInitResetInapp = false;

        if (temp)
        {
            return;
        }

        AndroidMessage.Create(string.Empty, "YOUR PHRCHASES WERE SUCCESSFULLY RESTORED");
	}

	void OnDeferred(Product item)
	{
	}
    
}
