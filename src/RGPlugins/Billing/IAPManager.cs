using System;
using System.Collections.Generic;
using RGPlugins.Billing;
using RGPlugins.Utilities;
using UnityEngine;

/// <summary>
/// The game's side of in-app billing. Instance builds the billing adapter (RGUnibillManager) the
/// first time it is asked for; the adapter reports back through the protected On* methods, which
/// keep the store's product list, grant what was paid for and tell the screens.
/// </summary>
public abstract class IAPManager
{
    private static IAPManager _current;

    public static IAPManager Instance
    {
        get
        {
            if (_current == null)
            {
                _current = new RGUnibillManager();
            }
            return _current;
        }
    }

    /// <summary>Same manager as Instance; the price labels read it under this name.</summary>
    public static IAPManager instance
    {
        get { return Instance; }
    }

    /// <summary>Raised after a paid product has been granted.</summary>
    public static event Action OnPurcahseComplete;

    /// <summary>Set while a restore was started to ask which products are owned.</summary>
    protected bool isAlreadyPurchaseQueryInProgress;

    private readonly Dictionary<string, SKUDetails> skuDetails = new Dictionary<string, SKUDetails>();

    private const string COIN_PACK_POUCH = "coinpack5";
    private const string COIN_PACK_POT = "coinpack2";
    private const string COIN_PACK_BARREL = "coinpack3";
    private const string STARTER_PACK = "coinpack4";
    private const string RUNNER_PACK = "coinpack44";

    /// <summary>The product's own name: the last part of its dotted store id.</summary>
    private static string Key(string productId)
    {
        return productId.Substring(productId.LastIndexOf('.') + 1);
    }

    public void PurchaseIAPItem(string productId, RGPurchaseType purchaseType, string developerPayload)
    {
        IAPController.SetRGPurchaseType(productId, purchaseType);
        PrintLog("PurchaseIAPItem: " + productId + " (" + purchaseType + ")");
        PurchaseProduct(productId, purchaseType, developerPayload);
    }

    /// <summary>The store's price with its currency sign, or empty while the store has not listed the product.</summary>
    public string GetIAPPrice(string productId)
    {
        SKUDetails details = GetSKUDetails(productId);
        return details != null ? details.priceWithLocalCurrencySymbol : string.Empty;
    }

    protected SKUDetails GetSKUDetails(string productId)
    {
        SKUDetails details;
        // The store may list the product by its own name (the last part of the dotted id).
        if (productId != null && (skuDetails.TryGetValue(productId, out details) || skuDetails.TryGetValue(Key(productId), out details)))
        {
            return details;
        }
        return null;
    }

    /// <summary>Records how the given products are sold, so store events about them are typed.</summary>
    protected void AddQueriedItemToDict(Dictionary<string, RGPurchaseType> productIdDict)
    {
        if (productIdDict == null)
        {
            return;
        }
        foreach (KeyValuePair<string, RGPurchaseType> pair in productIdDict)
        {
            IAPController.SetRGPurchaseType(pair.Key, pair.Value);
        }
    }

    protected void OnInitializationFinish(List<SKUDetails> products, RGIAPErrorCodes result)
    {
        PrintLog("OnInitializationFinish: " + products.Count + " products, " + result);
        foreach (SKUDetails details in products)
        {
            skuDetails[details.productId] = details;
        }
    }

    /// <summary>
    /// A consumable is consumed first and granted when the store confirms; anything else is
    /// granted at once.
    /// </summary>
    protected void OnPurchaseSuccess(PurchaseDetails purchase)
    {
        PrintLog("OnPurchaseSuccess: " + purchase);
        if (purchase.purchaseType == RGPurchaseType.Consumable)
        {
            ConsumeProduct(purchase.productId, purchase.purchaseToken, (consumed, ok) =>
            {
                if (ok)
                {
                    Grant(consumed.productId);
                }
                else
                {
                    PrintLog("Consume failed: " + consumed.productId);
                    EndPurchase();
                }
            });
        }
        else
        {
            Grant(purchase.productId);
        }
    }

    /// <summary>Nothing is granted; the waiting screens are taken down.</summary>
    protected void OnPurchaseFailed(string productId, string message, RGIAPErrorCodes error)
    {
        PrintLog("OnPurchaseFailed: " + productId + ", " + error + ", " + message);
        EndPurchase();
    }

    protected void OnTransactionsRestored(bool result)
    {
        PrintLog("OnTransactionsRestored: " + result);
    }

    /// <summary>
    /// Gives the product: a character through the character list, a coin or token pack, the
    /// starter pack and ad removal through the store's own grant for it; the runner pack is marked
    /// bought. The ad-removal subscription also unlocks its character. Then the screens are told.
    /// </summary>
    private void Grant(string productId)
    {
        if (CharacterManager.instance != null && CharacterManager.instance.OnProductPurchased(productId))
        {
            PrintLog("Granted character: " + productId);
        }
        if (Key(productId) == RUNNER_PACK)
        {
            DataManager.instance.RunnerPackPurchased = true;
        }
        else if (Key(productId) == COIN_PACK_POUCH || Key(productId) == COIN_PACK_POT || Key(productId) == COIN_PACK_BARREL
            || Key(productId) == STARTER_PACK || Key(productId) == Key(SubscriptionManager.Instance.ProductId))
        {
            // The store's buttons carry the grants; they are looked up even while the store is hidden.
            StoreEventListener store = StorePanel.instance != null ? StorePanel.instance.GetComponentInChildren<StoreEventListener>(true) : null;
            if (store == null)
            {
                PrintLog("Grant: no store in the scene for " + productId);
            }
            else if (Key(productId) == COIN_PACK_POUCH)
            {
                store.OnBuyPouchOfCurrency();
            }
            else if (Key(productId) == COIN_PACK_POT)
            {
                store.OnBuyPotOfCurrency();
            }
            else if (Key(productId) == COIN_PACK_BARREL)
            {
                store.OnBuyBarrelOfCurrency();
            }
            else if (Key(productId) == STARTER_PACK)
            {
                store.OnBuyStarterpack();
            }
            else
            {
                store.OnAdRemoval();
            }
        }
        PrintLog("Granted: " + productId);
        EndPurchase();
        if (OnPurcahseComplete != null)
        {
            OnPurcahseComplete();
        }
    }

    private void EndPurchase()
    {
        if (GUIManager.instance != null)
        {
            GUIManager.instance.ShowLoadingPanel(false);
            GUIManager.instance.EnableBlockerPopup(false);
        }
    }

    protected virtual void PrintLog(string msg)
    {
        RGPluginsLogs.Log("IAPManager()->> " + msg);
    }

    protected abstract void PurchaseProduct(string productId, RGPurchaseType purchaseType, string developerPayload = "");

    protected abstract PurchaseDetails IsItemAlreadyPurchased(string productId, RGPurchaseType purchaseType = RGPurchaseType.Unknown);

    protected abstract void RequestAlreadyPurchasedItems();

    protected abstract void ConsumeProduct(string productId, string purchaseToken, Action<PurchaseDetails, bool> callback);

    protected abstract void RestoreAlreadyPurchasedItems(RGPurchaseType purchaseType, Action<bool> callback);

    protected abstract string GetOpenedPromotedIAPItemName();
}
