/*
 * Sells eight consumable products through Unity IAP and turns each completed purchase into an item
 * grant on the game manager. Start registers all eight ids, each under the same id for the Apple
 * and Google stores, and UnityPurchasing later calls OnInitialized, which keeps the controller and
 * extension provider in static fields. Because those fields are static, another instance sees the
 * store as ready and skips setup. Purchases started by BuyProductID come back through
 * ProcessPurchase, which grants items and reports a payment index; restoring is attempted only on
 * Apple platforms.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;


public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set only in OnInitialized; IsInitialized treats both being non-null as ready.
    /// </summary>
    private static IStoreController storeController;      
    private static IExtensionProvider extensionProvider; 

    public GameManager _gameManager;

    /// <summary>
    /// Registered with the stores and matched in the ProcessPurchase switch, which needs them to be
    /// compile-time constants.
    /// </summary>
    public const string productId1 = "tencube_iap_01";
    public const string productId2 = "tencube_iap_02";
    public const string productId3 = "tencube_iap_03";
    public const string productId4 = "tencube_iap_04";
    public const string productId5 = "tencube_iap_05";
    public const string productId6 = "tencube_iap_06";
    public const string productId7 = "tencube_iap_07";
    public const string productId8 = "tencube_iap_08";

    /// <summary>
    /// Filled in product order, price[0] for productId1 through price[7] for productId8, so it
    /// needs at least eight labels.
    /// </summary>
    public Text[] price;

    void Start()
    {
        InitializePurchasing();
    }

    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    /// <summary>
    /// Copies each product's localized price string into its label. It uses storeController without
    /// checking, so it must run after OnInitialized; before that the static field is null.
    /// </summary>
    public void GetPrice()
    {
        Product product = storeController.products.WithID(productId1);
        price[0].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId2);
        price[1].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId3);
        price[2].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId4);
        price[3].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId5);
        price[4].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId6);
        price[5].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId7);
        price[6].text = product.metadata.localizedPriceString;
        product = storeController.products.WithID(productId8);
        price[7].text = product.metadata.localizedPriceString;
    }

    public void InitializePurchasing()
    {
        // Skips a second build and initialization when an earlier run already filled the static
        // store fields.
        if (IsInitialized())
        {
            return;
        }
        
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(productId1, ProductType.Consumable, new IDs
        {
            { productId1, AppleAppStore.Name },
            { productId1, GooglePlay.Name }
        });
        builder.AddProduct(productId2, ProductType.Consumable, new IDs
        {
            { productId2, AppleAppStore.Name },
            { productId2, GooglePlay.Name }
        });
        builder.AddProduct(productId3, ProductType.Consumable, new IDs
        {
            { productId3, AppleAppStore.Name },
            { productId3, GooglePlay.Name }
        });
        builder.AddProduct(productId4, ProductType.Consumable, new IDs
        {
            { productId4, AppleAppStore.Name },
            { productId4, GooglePlay.Name }
        });
        builder.AddProduct(productId5, ProductType.Consumable, new IDs
        {
            { productId5, AppleAppStore.Name },
            { productId5, GooglePlay.Name }
        });
        builder.AddProduct(productId6, ProductType.Consumable, new IDs
        {
            { productId6, AppleAppStore.Name },
            { productId6, GooglePlay.Name }
        });
        builder.AddProduct(productId7, ProductType.Consumable, new IDs
        {
            { productId7, AppleAppStore.Name },
            { productId7, GooglePlay.Name }
        });
        builder.AddProduct(productId8, ProductType.Consumable, new IDs
        {
            { productId8, AppleAppStore.Name },
            { productId8, GooglePlay.Name }
        });
        // Initialization finishes asynchronously and reports back through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }


    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);

                // WithID gives null for an id that is not in the catalog, so an unknown string is
                // only logged.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // Only starts the purchase; the outcome arrives later through ProcessPurchase
                    // or OnPurchaseFailed.
                    storeController.InitiatePurchase(product);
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
        catch(Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }

    }

    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring needs the Apple store extension, so it runs only on iPhone and macOS players.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the result flag and grants nothing itself.
            apple.RestoreTransactions((bool result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");
        storeController = sc;
        extensionProvider = ep;
        
    }

    
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        switch (args.purchasedProduct.definition.id) // 구매한 Product의 ID
        {
            // Products come in pairs of one item kind, a small amount and six times that: ids 1
            // and 2 give 5 and 30 of item 0, 3 and 4 give 10 and 60 of item 1, 5 and 6 give 10 and
            // 60 of item 2, 7 and 8 give 20 and 120 of item 3. Each case also reports the
            // zero-based product index (id number minus 1) to two tracking managers.
            case productId1:
                _gameManager.ItemPlus_0(5);
                _gameManager._flurryManager.PaymentCheck(0);
                _gameManager._appsFlyerManager.PaymentCheck(0);
                break;
            case productId2:
                _gameManager.ItemPlus_0(30);
                _gameManager._flurryManager.PaymentCheck(1);
                _gameManager._appsFlyerManager.PaymentCheck(1);
                break;
            case productId3:
                _gameManager.ItemPlus_1(10);
                _gameManager._flurryManager.PaymentCheck(2);
                _gameManager._appsFlyerManager.PaymentCheck(2);
                break;
            case productId4:
                _gameManager.ItemPlus_1(60);
                _gameManager._flurryManager.PaymentCheck(3);
                _gameManager._appsFlyerManager.PaymentCheck(3);
                break;
            case productId5:
                _gameManager.ItemPlus_2(10);
                _gameManager._flurryManager.PaymentCheck(4);
                _gameManager._appsFlyerManager.PaymentCheck(4);
                break;
            case productId6:
                _gameManager.ItemPlus_2(60);
                _gameManager._flurryManager.PaymentCheck(5);
                _gameManager._appsFlyerManager.PaymentCheck(5);
                break;
            case productId7:
                _gameManager.ItemPlus_3(20);
                _gameManager._flurryManager.PaymentCheck(6);
                _gameManager._appsFlyerManager.PaymentCheck(6);
                break;
            case productId8:
                _gameManager.ItemPlus_3(120);
                _gameManager._flurryManager.PaymentCheck(7);
                _gameManager._appsFlyerManager.PaymentCheck(7);
                break;
        }

       

        // Returned for every id, including one no case matches, which tells the store the
        // transaction is finished so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }


}
