// Stand-in for the Unibill billing plug-in: the store answers unpaid (every purchase fails as cancelled) unless a test sets Unibiller.TestPays; nothing is restored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>How a product is sold.</summary>
public enum PurchaseType
{
    Consumable,
    NonConsumable,
    Subscription
}

namespace Unibill
{
    public enum UnibillState
    {
        SUCCESS,
        SUCCESS_WITH_ERRORS,
        CRITICAL_ERROR
    }

    public enum PurchaseFailureReason
    {
        UserCancelled
    }

    /// <summary>A product asked for by code, beside those of the inventory file.</summary>
    public class ProductDefinition
    {
        public string Id;
        public PurchaseType Type;

        public ProductDefinition(string id, PurchaseType type)
        {
            Id = id;
            Type = type;
        }
    }

    public class PurchasableItem
    {
        public string Id;
        public PurchaseType PurchaseType;
        public string description;
        public string localizedTitle;
        public string localizedDescription;
        public decimal priceInLocalCurrency;
        public string localizedPriceString;
        public string isoCurrencySymbol;
        /// <summary>The store's receipt of the last purchase of this item.</summary>
        public string receipt;

        public override string ToString()
        {
            return Id;
        }

        internal PurchasableItem MemberwiseCloneItem()
        {
            return (PurchasableItem)MemberwiseClone();
        }
    }

    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem;
        public bool IsNewPurchase;
        public string Receipt;
        public string TransactionId;
    }

    public class PurchaseFailedEvent
    {
        public PurchasableItem PurchasedItem;
        public PurchaseFailureReason Reason;
        public string Message;

        public override string ToString()
        {
            return PurchasedItem.Id + ": " + Reason + " (" + Message + ")";
        }
    }

    /// <summary>
    /// The inventory is Resources/unibillInventory.json: {"purchasableItems": [ {"id", "purchaseType"
    /// (Consumable, NonConsumable or Subscription), "name", "description", "localizedPrice" (as
    /// shown, e.g. "₹20.00")} ]}. The id is the one the game buys.
    /// </summary>
    public static class Unibiller
    {
        /// <summary>Test hook: when true, purchases are paid and complete; by default none is.</summary>
        public static bool TestPays = false;

        public static event Action<UnibillState> onBillerReady;
        public static event Action<bool> onTransactionsRestored;
        public static event Action<PurchaseFailedEvent> onPurchaseFailed;
        public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
        public static event Action<PurchasableItem> onPurchaseDeferred;
        public static event Action<PurchasableItem> onPurchaseComplete;

        public static bool Initialised { get; private set; }

        static readonly List<PurchasableItem> items = new List<PurchasableItem>();
        static int transactions;

        public static PurchasableItem[] AllPurchasableItems
        {
            get { return items.ToArray(); }
        }

        public static void Initialise(List<ProductDefinition> definitions)
        {
            items.Clear();
            UnibillState state = UnibillState.SUCCESS;
            TextAsset inventory = Resources.Load<TextAsset>("unibillInventory.json");
            try
            {
                foreach (JToken entry in JToken.Parse(inventory.text)["purchasableItems"])
                {
                    items.Add(ReadItem(entry));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Unibill: inventory unreadable: " + e.Message);
                state = UnibillState.CRITICAL_ERROR;
            }
            Initialised = state != UnibillState.CRITICAL_ERROR;
            Debug.Log("Unibill: ready (" + state + ", " + items.Count + " products)");
            if (onBillerReady != null)
            {
                onBillerReady(state);
            }
        }

        static PurchasableItem ReadItem(JToken entry)
        {
            PurchasableItem item = new PurchasableItem();
            item.Id = (string)entry["id"];
            item.PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), (string)entry["purchaseType"], true);
            item.localizedTitle = (string)entry["name"];
            item.description = item.localizedDescription = (string)entry["description"];
            item.localizedPriceString = (string)entry["localizedPrice"];
            // The amount inside the shown price, e.g. 20.00 in "₹20.00".
            decimal.TryParse(Regex.Match(item.localizedPriceString, @"[0-9]+(\.[0-9]+)?").Value, NumberStyles.Number, CultureInfo.InvariantCulture, out item.priceInLocalCurrency);
            item.isoCurrencySymbol = string.Empty;
            return item;
        }

        /// <summary>
        /// The product of that id. The inventory may list a product by the last dotted part of
        /// the id the game asks for ("coinpack5" for "vendor.game.coinpack5"); the store then
        /// knows it under the asked id too, so its events carry the id the game bought.
        /// </summary>
        public static PurchasableItem GetPurchasableItemById(string id)
        {
            foreach (PurchasableItem item in items)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            if (id == null || id.IndexOf('.') < 0)
            {
                return null;
            }
            string shortId = id.Substring(id.LastIndexOf('.') + 1);
            foreach (PurchasableItem item in items)
            {
                if (item.Id == shortId)
                {
                    PurchasableItem known = item.MemberwiseCloneItem();
                    known.Id = id;
                    items.Add(known);
                    return known;
                }
            }
            return null;
        }

        /// <summary>
        /// Unpaid by default: the purchase fails as cancelled. With TestPays the purchase completes
        /// with a store receipt.
        /// </summary>
        public static void initiatePurchase(PurchasableItem item, string developerPayload)
        {
            if (item == null)
            {
                Debug.LogError("Unibill: unknown product, purchase not started");
                return;
            }
            Debug.Log("Billing: purchase of " + item.Id + " asked");
            if (!TestPays)
            {
                PurchaseFailedEvent failed = new PurchaseFailedEvent();
                failed.PurchasedItem = item;
                failed.Reason = PurchaseFailureReason.UserCancelled;
                failed.Message = "Payment not made";
                Debug.Log("Billing: purchase of " + item.Id + " not paid");
                if (onPurchaseFailed != null)
                {
                    onPurchaseFailed(failed);
                }
                return;
            }
            transactions++;
            PurchaseEvent done = new PurchaseEvent();
            done.PurchasedItem = item;
            done.IsNewPurchase = true;
            done.TransactionId = "TEST." + transactions;
            JObject order = new JObject();
            order["orderId"] = done.TransactionId;
            order["productId"] = item.Id;
            order["purchaseToken"] = "token." + transactions;
            JObject receipt = new JObject();
            receipt["json"] = order.ToString(Formatting.None);
            receipt["developerPayload"] = developerPayload ?? string.Empty;
            item.receipt = receipt.ToString(Formatting.None);
            done.Receipt = item.receipt;
            Debug.Log("Billing: purchase of " + item.Id + " paid (" + done.TransactionId + ")");
            if (onPurchaseCompleteEvent != null)
            {
                onPurchaseCompleteEvent(done);
            }
            if (onPurchaseComplete != null)
            {
                onPurchaseComplete(item);
            }
        }

        /// <summary>Nothing was ever bought for real, so the restore finishes with nothing.</summary>
        public static void restoreTransactions()
        {
            Debug.Log("Billing: restore finished, nothing to restore");
            if (onTransactionsRestored != null)
            {
                onTransactionsRestored(true);
            }
        }
    }
}
