/*
 * Runs Unity IAP purchases of consumable products. InitIap registers every product id from the
 * config and starts Unity IAP, which answers with OnInitialized or OnInitializeFailed.
 * OnPurchaseClicked needs the controller from OnInitialized, stores the coin amount and starts the
 * purchase. The store then calls ProcessPurchase, where CrossPlatformValidator checks the receipt,
 * or OnPurchaseFailed. Each outcome goes to the single callback set by SetIapResult, along with
 * the stored coin amount.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.Purchasing.Security;
using System.Collections.Generic;
using GiftNewwork;

public class PurchaseManager : MonoBehaviour, IStoreListener {
    /// <summary>
    /// Unity IAP object
    /// </summary>
    private IStoreController controller;

    /// <summary>
    /// Apple/Google store object
    /// </summary>
    private IExtensionProvider extensions;

    private const string Text = "NetWork Error, Please retry Later!";

    public delegate void IAPCallBack(eIapResult result, Product product, int diamond);

    private IAPCallBack iapCallBack;

    public enum eIapResult { cancel, ok, validPurchaseError }

    public delegate void IAPResult(eIapResult result, string Id, int diamond);

    /// <summary>
    /// Coin amount from the last OnPurchaseClicked call, passed back unchanged in each result
    /// callback.
    /// </summary>
    private int CoinNumber;
    private IAppleExtensions m_AppleExtensions;

    public void SetIapResult(IAPCallBack iap) {
        iapCallBack = iap;
    }

    #region IAP

    string[] InitIapList(GiftIAPConfig iapConfig) {
        List<string> iapIdList = new List<string>();
        // A null config gives an empty id list, so Unity IAP is initialised with no products.
        if (iapConfig == null) {
            return iapIdList.ToArray();
        }
        // If iap_list is null or an entry throws, the exception is swallowed and the ids gathered
        // so far are kept.
        try {
            foreach (var config in iapConfig.iap_list) {
                iapIdList.Add(config.product_id);
            }
        } catch (Exception) {
        }

        Debug.Log("kvt" + iapIdList.Count);

        return iapIdList.ToArray();
    }

    public void InitIap(GiftIAPConfig iapConfig) {
        string[] iapIds = InitIapList(iapConfig);
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        foreach (string iapId in iapIds) {
            // Every id is registered as Consumable, so the same item can be bought again.
            builder.AddProduct(iapId, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        this.controller = controller;
        this.extensions = extensions;

        Debug.Log("zkzk PurchaseManager   initialize!");
        // Deferred purchases only reach OnDeferred, which logs them; no result callback is raised
        // for them.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Sets apple's callback for deferred purchases for when the child has requested to buy something and
        // the approval process has not yet completed.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        // iterate through all the available products: 
        Debug.Log("zkzk Available items:");
        // Available products are only written to the log; nothing is cached from them.
        foreach (var item in controller.products.all) {
            if (item.availableToPurchase) {
                Debug.Log("zkzk " + string.Join(" - ",
                                     new[] {
                                        item.definition.id,
                                        item.transactionID,
                                        item.metadata.localizedTitle,
                                        item.metadata.localizedDescription,
                                        item.metadata.isoCurrencyCode,
                                        item.metadata.localizedPrice.ToString(),
                                        item.metadata.localizedPriceString,
                                        item.transactionID,
                                        item.receipt
                                    })); 
                Debug.Log("\r\n");
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("zkzk Billing failed to initialize!");
        switch (error) {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("zkzk Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("zkzk Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("zkzk No products available for purchase!");
                break;
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        Debug.Log("zkzk Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("zkzk Receipt: " + e.purchasedProduct.receipt);

        // Stays true unless Validate throws IAPSecurityException; other exception types are not
        // caught here.
        bool validPurchase = true; // Presume valid for platforms with no R.V.

        // Receipts are checked against the Google Play and Apple tangle data and
        // Application.identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.

            IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result) {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        } catch (IAPSecurityException) {
            validPurchase = false; // 验证失败
        }


        // Both branches return Complete, so the store treats the transaction as finished whether
        // or not the receipt validated. With no callback set, the purchase is still completed
        // without notice.
        if (iapCallBack != null) {
            if (validPurchase) {
                iapCallBack(eIapResult.ok, e.purchasedProduct, CoinNumber);
            } else {
                iapCallBack(eIapResult.validPurchaseError, e.purchasedProduct, CoinNumber);
                return PurchaseProcessingResult.Complete;
            }
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
        Debug.Log("zkzk Purchase failed: " + item.definition.id);
        Debug.Log("zkzk  " + r);
        if (iapCallBack != null) {
            // Every failure reason, including user cancellation, is reported as cancel.
            iapCallBack(eIapResult.cancel, item, CoinNumber);
        }
    }

    public void OnPurchaseClicked(string productId, int coinsNumber) {
        Debug.Log("zkzk OnPurchaseClicked : " + productId + " diamond : " + coinsNumber);
        // Before OnInitialized has run the controller is null, and the request is dropped without
        // any callback.
        if (controller == null) {
            Debug.Log("zkzk OnPurchaseClicked : controller is null");
            return;
        }
        // An unknown id falls back to the first product in the catalogue, e.g. an unlisted id buys
        // products[0]; with no products the unknown id is passed on unchanged.
        if (controller.products.WithID(productId) == null) {
            Debug.LogError("zkzk No product has id " + productId);
            var products = controller.products.all;
            if (products.Length > 0) {
                productId = products[0].definition.id;
            }
        }
        // Stored just before InitiatePurchase, so the later ProcessPurchase or OnPurchaseFailed
        // callback reports this amount.
        CoinNumber = coinsNumber;
        controller.InitiatePurchase(productId);
    }

    #endregion IAP
    void OnDeferred(Product item) {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }
}
