/*
 * Wraps Unity IAP: it registers four consumable products at start, starts purchases by product id
 * and forwards each finished purchase's receipt to kStoreWindow.storePurchaseComplete.
 * Initialization is asynchronous. Until OnInitialized stores the controller and extension
 * provider, buyProductID and RestorePurchases only log and return. The object is kept across scene
 * loads.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class StoreIAPManager : MonoBehaviour, IStoreListener
{
    public StoreWindow kStoreWindow;
    public PStore kPStore;    
    
    /// <summary>
    /// Product ids registered in InitializePurchasing and matched in ProcessPurchase.
    /// </summary>
    public const string productID1 = "com.solvanix.godofheroes.cash1";
    public const string productID2 = "com.solvanix.godofheroes.cash2";
    public const string productID3 = "com.solvanix.godofheroes.cash3";
    public const string productID4 = "com.solvanix.godofheroes.cash4";

    // Unity IAP objects 
    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    void Awake()
    {
        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }


    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(productID1, ProductType.Consumable);
        builder.AddProduct(productID2, ProductType.Consumable);
        builder.AddProduct(productID3, ProductType.Consumable);
        builder.AddProduct(productID4, ProductType.Consumable);

        // Returns before setup ends; Unity IAP later calls OnInitialized or OnInitializeFailed on
        // this listener.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Both are set together in OnInitialized, so either being null means setup has not
        // finished.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void buyProductID(string strProductID, string _tid = "")
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(strProductID);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // _tid goes along as the purchase's developer payload. The outcome arrives later
                // through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product, _tid);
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
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is wired only for Apple platforms. Restored purchases come back through
        // ProcessPurchase; the callback only reports whether the restore ran.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //~ Interface-IStoreListener에서 상속받은, 유니티 IAP에서 제공하는 것.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    //~ 유니티 IAP에서 제공하는 것.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    //~ 유니티 IAP에서 제공하는 것.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ids are compared ordinally, and each branch forwards its own constant together with the
        // receipt.
        if (string.Equals(args.purchasedProduct.definition.id, productID1, StringComparison.Ordinal))
        {
            string _Receipt = args.purchasedProduct.receipt;
            kStoreWindow.storePurchaseComplete(productID1, _Receipt);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, productID2, StringComparison.Ordinal))
        {
            string _Receipt = args.purchasedProduct.receipt;
            kStoreWindow.storePurchaseComplete(productID2, _Receipt);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, productID3, StringComparison.Ordinal))
        {
            string _Receipt = args.purchasedProduct.receipt;
            kStoreWindow.storePurchaseComplete(productID3, _Receipt);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, productID4, StringComparison.Ordinal))
        {
            string _Receipt = args.purchasedProduct.receipt;
            kStoreWindow.storePurchaseComplete(productID4, _Receipt);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for unrecognized ids too, telling Unity IAP the purchase is
        // finished and need not be delivered again.
        return PurchaseProcessingResult.Complete;
    }


    //~ 유니티 IAP에서 제공하는 것.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    void Update()
    {
    }

}
