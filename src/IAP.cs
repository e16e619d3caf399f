using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sets up Unity IAP with one non-consumable product and records its purchase in Prefs.
/// </summary>
public class IAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Empty until Start sets it to the application identifier plus "_noads". A purchase attempted
    /// before Start would use an empty id.
    /// </summary>
    public static string k_NoAds = string.Empty;

    /// <summary>
    /// These are static so a reloaded scene finds the store already set up. Start skips
    /// initialization when the controller exists.
    /// </summary>
    private static IStoreController m_StoreController;         
    private static IExtensionProvider m_StoreExtensionProvider; 

    void Start()
    {
        k_NoAds = Application.identifier + "_noads";

        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // 初始化
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() 
	{
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // This id must match the product configured in the store.
        builder.AddProduct(k_NoAds, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyNoAds()
    {
        BuyProductID(k_NoAds);
    }


    /// <summary>
    /// Failure is only logged. The caller gets no result back, and a started purchase answers later
    /// through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...        
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Set Purchasing references
        m_StoreController = controller;
        // IsInitialized needs both references, so purchases are refused until this callback has
        // run.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The comparison is ordinal, so the id must match exactly, including case.
        if (string.Equals(args.purchasedProduct.definition.id, k_NoAds, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Prefs.Instance.IsNoAdsPurchased = true;
        } 
		else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
    
        // Complete tells Unity IAP the purchase is finished so it is not delivered again. This
        // applies to unrecognized products too.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // This logs the store-specific id, not definition.id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
