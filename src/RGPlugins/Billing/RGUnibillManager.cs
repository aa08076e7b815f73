/*
 * Connects the Unibill billing plugin to the IAPManager base class. The constructor turns a
 * product-id dictionary into Unibill product definitions, attaches handlers to Unibiller events
 * and starts initialisation. Purchases and restores are started through Unibiller, and their
 * results come back asynchronously through those handlers. The handlers turn Unibill items and
 * receipts into SKUDetails and PurchaseDetails and pass them to base-class callbacks such as
 * OnInitializationFinish, OnPurchaseSuccess and OnPurchaseFailed. The static isPurchaseInProgress
 * flag, the isAlreadyPurchaseQueryInProgress flag and the static alreadyPurchasedIdsRequested
 * dictionary together decide whether a completion or failure event counts as a purchase result or
 * is recorded as an already-purchased answer.
 */
using System;
using System.Collections.Generic;
using RGPlugins.Utilities;
using Unibill;
using UnityEngine;

namespace RGPlugins.Billing
{
    public class RGUnibillManager : IAPManager
    {
        /// <summary>
        /// Static, so every instance shares it; the constructor sets it even when the inventory
        /// resource is missing and initialisation is skipped.
        /// </summary>
        internal static RGUnibillManager _instance;
        protected internal RGUnibillManager(Dictionary<string, RGPurchaseType> productIdDict = null)
        {
            AddQueriedItemToDict(productIdDict);


            // Removing the handlers first keeps each event subscribed at most once if the manager
            // is constructed again; removing a delegate that was never added does nothing.
            Unibiller.onBillerReady -= onBillerReady;
            Unibiller.onTransactionsRestored -= onTransactionsRestored;
            Unibiller.onPurchaseFailed -= onFailed;
            Unibiller.onPurchaseCompleteEvent -= onPurchaseCompleteEvent;
            Unibiller.onPurchaseDeferred -= onDeferred;
            Unibiller.onPurchaseComplete -= onPurchaseComplete;


            ManageIAPLogger();
            PrintLog("Initializing Start");
            _instance = this;
            // Without this resource the constructor stops here, so no handlers are attached,
            // Unibiller.Initialise is never called and no initialisation callback follows.
            if (Resources.Load("unibillInventory.json") == null)
            {
                Debug.LogError("You must define your purchasable inventory within the inventory editor!");
                return;
            }
            Unibiller.onBillerReady += onBillerReady;
            Unibiller.onTransactionsRestored += onTransactionsRestored;
            Unibiller.onPurchaseFailed += onFailed;
            Unibiller.onPurchaseCompleteEvent += onPurchaseCompleteEvent;
            Unibiller.onPurchaseDeferred += onDeferred;
            Unibiller.onPurchaseComplete += onPurchaseComplete;

            // Initialisation is asynchronous, and its outcome arrives in onBillerReady.
            Unibiller.Initialise(GetProductIds(productIdDict));
            PrintLog("Initializing End");
        }
        /// <summary>
        /// Maps each dictionary entry to a ProductDefinition whose type comes from
        /// GetUnibillPurchasedType; a null dictionary yields an empty list.
        /// </summary>
        List<ProductDefinition> GetProductIds(Dictionary<string, RGPurchaseType> productIdList)
        {
            List<ProductDefinition> productIds = new List<ProductDefinition>();
            if (productIdList != null)
            {
                foreach (KeyValuePair<string, RGPurchaseType> pair in productIdList)
                {
                    productIds.Add(new ProductDefinition(pair.Key, GetUnibillPurchasedType(pair.Value)));
                }
            }

            return productIds;
        }
        /// <summary>
        /// Clearing the query flag and setting isPurchaseInProgress before initiatePurchase makes
        /// the completion and failure handlers treat the next events as the result of this
        /// purchase; the item is looked up by id alone.
        /// </summary>
        protected override void PurchaseProduct(string productId, RGPurchaseType purchaseType, string developerPayload = "")
        {
            isAlreadyPurchaseQueryInProgress = false;
            if (Unibiller.Initialised)
            {
                PurchasableItem item = Unibiller.GetPurchasableItemById(productId);
                isPurchaseInProgress = true;
                Unibiller.initiatePurchase(item, developerPayload);
            }
            else
            {
                // When Unibill is not ready, the failure is reported at once with
                // SERVICE_UNAVAILABLE and isPurchaseInProgress is left unchanged.
                PrintLog("Unibill is not initialized");
                OnPurchaseFailed(productId, "Unibill is not initialized", RGIAPErrorCodes.BILLING_RESPONSE_RESULT_SERVICE_UNAVAILABLE);
            }
        }
        /// <summary>
        /// Returns null for every id and purchase type.
        /// </summary>
        protected override PurchaseDetails IsItemAlreadyPurchased(string productId, RGPurchaseType purchaseType = RGPurchaseType.Unknown)
        {
            return null;
        }

        /// <summary>
        /// The outcome arrives through onTransactionsRestored and, item by item, through
        /// onPurchaseCompleteEvent and onFailed.
        /// </summary>
        protected override void RequestAlreadyPurchasedItems()
        {
            Unibiller.restoreTransactions();
        }
        /// <summary>
        /// Builds the result locally from the id, the given token and the SKU details from
        /// GetSKUDetails, then invokes the callback synchronously with true; no Unibill call is
        /// made.
        /// </summary>
        protected override void ConsumeProduct(string productId, string purchaseToken, Action<PurchaseDetails, bool> callback)
        {
            PurchaseDetails purchasedItem = new PurchaseDetails();
            purchasedItem.productId = productId;
            purchasedItem.purchaseToken = purchaseToken;
            purchasedItem.isPurchased = true;
            purchasedItem.skuDetails = GetSKUDetails(productId);

            callback(purchasedItem, true);
        }
        /// <summary>
        /// Unibill reports the end of initialisation here. CRITICAL_ERROR sends an empty item list
        /// with SERVICE_UNAVAILABLE, SUCCESS_WITH_ERRORS sends the full list with ERROR, and any
        /// other state sends the full list with OK.
        /// </summary>
        private void onBillerReady(UnibillState state)
        {
            PrintLog("onBillerReady: " + state);
            List<SKUDetails> list = new List<SKUDetails>();
            if (state != UnibillState.CRITICAL_ERROR)
            {
                foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
                {
                    SKUDetails product_item = ConvertToIAPItem(item, false);
                    list.Add(product_item);
                }
            }
            else
            {
                PrintLog("Not able to fetch IAP items");
            }
            RGIAPErrorCodes err = RGIAPErrorCodes.BILLING_RESPONSE_RESULT_OK;
            switch (state)
            {
                case UnibillState.SUCCESS_WITH_ERRORS:
                    err = RGIAPErrorCodes.BILLING_RESPONSE_RESULT_ERROR;
                    break;
                case UnibillState.CRITICAL_ERROR:
                    err = RGIAPErrorCodes.BILLING_RESPONSE_RESULT_SERVICE_UNAVAILABLE;
                    break;
            }
            OnInitializationFinish(list, err);
        }
        /// <summary>
        /// Only logs; purchase results are handled in onPurchaseCompleteEvent.
        /// </summary>
        void onPurchaseComplete(PurchasableItem item)
        {
            PrintLog("onPurchaseComplete: " + item);
        }
        void onPurchaseCompleteEvent(Unibill.PurchaseEvent purchaseEvent)
        {
            PrintLog("onPurchaseCompleteEvent: " + purchaseEvent.PurchasedItem.Id);
            RGPluginsLogs.Log("onPurchaseCompleteEvent()->>isAlreadyPurchaseQueryInProgress" + isAlreadyPurchaseQueryInProgress);
            RGPluginsLogs.Log("onPurchaseCompleteEvent()->>isPurchaseInProgress" + isPurchaseInProgress);

            // A non-consumable forces the purchase branch below, so it is reported through
            // OnPurchaseSuccess even when it arrives during a restore.
            if (purchaseEvent.PurchasedItem.PurchaseType == global::PurchaseType.NonConsumable)
            {
                isPurchaseInProgress = true;
            }

            // A subscription whose id was requested as already purchased, arriving while no
            // purchase is running, is stored with isPurchased true instead of being reported. For
            // example, sub1 arriving during a restore replaces its dictionary entry and no
            // callback fires.
            if (purchaseEvent.PurchasedItem.PurchaseType == global::PurchaseType.Subscription &&
                 alreadyPurchasedIdsRequested.ContainsKey(purchaseEvent.PurchasedItem.Id) && !isPurchaseInProgress)
            { 
                RGPluginsLogs.Log("onPurchaseCompleteEvent()->> find already purchased Item, Now calling callback for ID: " + purchaseEvent.PurchasedItem.Id);

                PurchaseDetails purchasedItem = ConvertToIAPItemWithPurchaseDetails(purchaseEvent);
                purchasedItem.isPurchased = true;
                alreadyPurchasedIdsRequested[purchaseEvent.PurchasedItem.Id] = purchasedItem;

                RGPluginsLogs.Log("RGUnibillIAPManager.onPurchaseCompleteEvent()->>Querying end for Item: " + purchaseEvent.PurchasedItem.Id);
            }
            else if (isPurchaseInProgress)
            {
                // A running purchase is reported as a success and the flag is cleared; a
                // consumable that arrives while no purchase is running is only logged.
                PurchaseDetails purchasedItem = ConvertToIAPItemWithPurchaseDetails(purchaseEvent);
                OnPurchaseSuccess(purchasedItem);
                isPurchaseInProgress = false;
            }
        }
        /// <summary>
        /// Follows the same flag rules as onPurchaseCompleteEvent to choose between recording a
        /// failed already-purchased subscription and reporting a purchase failure.
        /// </summary>
        private void onFailed(PurchaseFailedEvent failedEvent)
        {
            PrintLog("onFailed: " + failedEvent);

            if (failedEvent.PurchasedItem.PurchaseType == global::PurchaseType.NonConsumable)
            {
                isPurchaseInProgress = true;
            }

            if (alreadyPurchasedIdsRequested.ContainsKey(failedEvent.PurchasedItem.Id) && failedEvent.PurchasedItem.PurchaseType == global::PurchaseType.Subscription && !isPurchaseInProgress)
            {
                RGPluginsLogs.Log("onFailed()->> find already purchased Item, Now calling callback for ID: " + failedEvent.PurchasedItem.Id);

                // The stored entry carries only the id, the purchase type and isPurchased false,
                // with no SKU details.
                PurchaseDetails purchasedItem = new PurchaseDetails();
                purchasedItem.productId = failedEvent.PurchasedItem.Id;
                purchasedItem.purchaseType = IAPController.GetRGPurchaseType(failedEvent.PurchasedItem.Id);
                purchasedItem.isPurchased = false;

                alreadyPurchasedIdsRequested[failedEvent.PurchasedItem.Id] = purchasedItem;

                RGPluginsLogs.Log("RGUnibillIAPManager.onPurchaseCompleteEvent()->>Querying end for Item: " + failedEvent.PurchasedItem.Id);
            }
            else if (isPurchaseInProgress)
            {
                string errorMsg = "Message: " + failedEvent.Message + ", Reason: " + failedEvent.Reason;
                // Only UserCancelled maps to its own code; every other reason becomes
                // PURCHASE_FAILURE_REASON_UNKNOWN, and the message and reason are kept in the
                // text.
                RGIAPErrorCodes err = RGIAPErrorCodes.PURCHASE_FAILURE_REASON_UNKNOWN;
                if (failedEvent.Reason == PurchaseFailureReason.UserCancelled)
                {
                    err = RGIAPErrorCodes.PURCHASE_FAILURE_REASON_USER_CANCELLED;
                }
                OnPurchaseFailed(failedEvent.PurchasedItem.Id, errorMsg, err);
                isPurchaseInProgress = false;
            }
        }
        /// <summary>
        /// A deferred purchase is reported as failed with BILLING_UNAVAILABLE, uses the enum name
        /// as its message and clears the running-purchase flag.
        /// </summary>
        void onDeferred(PurchasableItem item)
        {
            PrintLog("onDeferred: " + item);
            isPurchaseInProgress = false;
            OnPurchaseFailed(item.Id, RGIAPErrorCodes.PURCHASE_FAILURE_REASON_BILLING_UNAVAILABLE.ToString(), RGIAPErrorCodes.PURCHASE_FAILURE_REASON_BILLING_UNAVAILABLE);
        }
        /// <summary>
        /// If an already-purchased query was running, the restore ends it and empties
        /// alreadyPurchasedIdsRequested; otherwise the result goes to the base
        /// OnTransactionsRestored.
        /// </summary>
        void onTransactionsRestored(bool result)
        {
            PrintLog("onTransactionRestored: " + result);
            if (isAlreadyPurchaseQueryInProgress)
            {
                isAlreadyPurchaseQueryInProgress = false;
                alreadyPurchasedIdsRequested.Clear();
            }
            else
            {
                OnTransactionsRestored(result);
            }
        }
        /// <summary>
        /// Static, like the flag below, so every instance shares them; keys are product ids and
        /// values are the outcomes recorded by the event handlers.
        /// </summary>
        static Dictionary<string, PurchaseDetails> alreadyPurchasedIdsRequested = new Dictionary<string, PurchaseDetails>();
        static bool isPurchaseInProgress = false;
        #region Parser Functions

        /// <summary>
        /// Combines the platform receipt fields from GetPurchaseDetails with SKU details built from
        /// the same item.
        /// </summary>
        private PurchaseDetails ConvertToIAPItemWithPurchaseDetails(Unibill.PurchaseEvent purchaseEvent)
        {
            PurchasableItem purchasedItem = purchaseEvent.PurchasedItem;
            PurchaseDetails result = GetPurchaseDetails(purchaseEvent);
            result.skuDetails = ConvertToIAPItem(purchasedItem, purchaseEvent.IsNewPurchase);
            return result;
        }
        /// <summary>
        /// Copies Unibill item fields into SKUDetails; price is the local-currency amount converted
        /// to a string, and the purchase type comes from IAPController by id, not from the item.
        /// </summary>
        SKUDetails ConvertToIAPItem(PurchasableItem item, bool isNewPurchase)
        {
            SKUDetails details = new SKUDetails();
            details.productId = item.Id;
            details.description = item.description;
            details.title = item.localizedTitle;
            details.description = item.localizedDescription;
            details.price = Convert.ToString(item.priceInLocalCurrency);
            details.priceWithLocalCurrencySymbol = item.localizedPriceString;
            details.priceCurrencyCode = item.isoCurrencySymbol;
            details.purchaseType = IAPController.GetRGPurchaseType(item.Id);
            details.isNewPurchase = isNewPurchase;
            return details;
        }
        /// <summary>
        /// Receipt handling depends on the platform: Amazon and iOS keep the raw item receipt as
        /// the token and the transaction id as the order id.
        /// </summary>
        PurchaseDetails GetPurchaseDetails(Unibill.PurchaseEvent purchaseEvent)
        {
            PurchaseDetails purchaseDetails = new PurchaseDetails();
            if (purchaseEvent != null)
            {
                switch (DeviceInfoManager.GetPlatform())
                {
                    case Plateform.amazon:
                        {
                            purchaseDetails.purchaseToken = purchaseEvent.PurchasedItem.receipt;
                            purchaseDetails.orderId = purchaseEvent.TransactionId;
                        }
                        break;
                    case Plateform.iOS:
                        {
                            purchaseDetails.purchaseToken = purchaseEvent.PurchasedItem.receipt;
                            purchaseDetails.orderId = purchaseEvent.TransactionId;
                        }
                        break;

                    case Plateform.android:
                        {
                            // On Android the receipt is JSON whose json field holds the purchase
                            // data as a string. After backslashes are removed, JsonUtility parses
                            // it and fills the PurchaseDetails fields whose names match its keys.
                            Dictionary<string, object> receipt_map = Json.Deserialize(purchaseEvent.PurchasedItem.receipt) as Dictionary<string, object>;
                            if (receipt_map != null)
                            {
                                string receipt = Util.GetStringFromJson(receipt_map, "json", string.Empty);
                                PrintLog("GetPurchaseDetails()->>receipt: " + receipt);
                                if (!string.IsNullOrEmpty(receipt))
                                {
                                    receipt = receipt.Replace("\\", string.Empty);
                                    // This replaces the object created above, so the parsed data
                                    // plus the fields set afterwards form the result.
                                    purchaseDetails = JsonUtility.FromJson<PurchaseDetails>(receipt);
                                    if (purchaseDetails != null)
                                    {
                                        // developerPayload is read from the outer receipt map, not
                                        // from the inner purchase data.
                                        purchaseDetails.developerPayload = Util.GetStringFromJson(receipt_map, "developerPayload", string.Empty);
                                       
                                        purchaseDetails.orderId = purchaseEvent.TransactionId;
                                        purchaseDetails.originalJson = purchaseEvent.Receipt;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                PrintLog("GetPurchaseDetails()->>Purchase Event is Null");
            }
            // These fields are set on every platform, including any without a case above, and
            // override values parsed from the receipt.
            purchaseDetails.productId = purchaseEvent.PurchasedItem.Id;
            purchaseDetails.isNewPurchase = purchaseEvent.IsNewPurchase;
            purchaseDetails.purchaseType = IAPController.GetRGPurchaseType(purchaseEvent.PurchasedItem.Id);
            PrintLog("GetPurchaseDetails()->>" + purchaseDetails);
            return purchaseDetails;
        }
        /// <summary>
        /// Any type without a case, such as Unknown, defaults to Consumable.
        /// </summary>
        static PurchaseType GetUnibillPurchasedType(RGPurchaseType type)
        {
            switch (type)
            {
                case RGPurchaseType.Consumable:
                    return PurchaseType.Consumable;

                case RGPurchaseType.NonConsumable:
                    return PurchaseType.NonConsumable;

                case RGPurchaseType.Subscription:
                    return PurchaseType.Subscription;
            }
            return PurchaseType.Consumable;
        }
        #endregion
        #region Private functions

        /// <summary>
        /// Every message from this class passes through here and gets a fixed prefix.
        /// </summary>
        protected override void PrintLog(string msg)
        {
            RGPluginsLogs.Log("RGUnibillIAPManager()->> " + msg);
        }
        /// <summary>
        /// Both parameters go unused; the restore outcome comes back through the Unibill event
        /// handlers.
        /// </summary>
        protected override void RestoreAlreadyPurchasedItems(RGPurchaseType purchaseType, Action<bool> callback)
        {
            Unibiller.restoreTransactions();
        }
        static void ManageIAPLogger()
        {

        }
        #endregion
        /// <summary>
        /// Returns null in every case.
        /// </summary>
        protected override string GetOpenedPromotedIAPItemName()
        {
            return null;
        }
    }
}
