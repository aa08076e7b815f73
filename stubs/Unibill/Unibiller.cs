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
    /// (Consumable, NonConsumable or Subscription), "name", "description", "localizedPrice" or
    /// "priceString" (as shown, e.g. "$0.99"), optional "price" (a number) and "currency" (ISO
    /// code)} ]}; "@id" and "@purchaseType" are read too. The id is the one the game buys.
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
            if (inventory == null || string.IsNullOrEmpty(inventory.text))
            {
                inventory = Resources.Load<TextAsset>("unibillInventory");
            }
            try
            {
                JToken root = JToken.Parse(inventory.text);
                JToken list = root.Type == JTokenType.Array ? root : root["purchasableItems"];
                foreach (JToken entry in list)
                {
                    items.Add(ReadItem(entry));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Unibill: inventory unreadable: " + e.Message);
                state = UnibillState.CRITICAL_ERROR;
            }
            if (definitions != null && state != UnibillState.CRITICAL_ERROR)
            {
                foreach (ProductDefinition definition in definitions)
                {
                    if (GetPurchasableItemById(definition.Id) == null)
                    {
                        // A product the code asks for that the inventory does not describe.
                        PurchasableItem item = new PurchasableItem();
                        item.Id = definition.Id;
                        item.PurchaseType = definition.Type;
                        item.localizedTitle = definition.Id;
                        item.description = item.localizedDescription = string.Empty;
                        item.localizedPriceString = string.Empty;
                        item.isoCurrencySymbol = string.Empty;
                        items.Add(item);
                        state = UnibillState.SUCCESS_WITH_ERRORS;
                    }
                }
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
            item.Id = (string)(entry["id"] ?? entry["@id"]);
            string type = (string)(entry["purchaseType"] ?? entry["@purchaseType"]);
            item.PurchaseType = string.IsNullOrEmpty(type) ? PurchaseType.Consumable : (PurchaseType)Enum.Parse(typeof(PurchaseType), type, true);
            item.localizedTitle = (string)entry["name"] ?? item.Id;
            item.description = item.localizedDescription = (string)entry["description"] ?? string.Empty;
            item.localizedPriceString = (string)(entry["priceString"] ?? entry["localizedPrice"]);
            JToken price = entry["price"];
            if (price != null)
            {
                item.priceInLocalCurrency = decimal.Parse(price.ToString(), CultureInfo.InvariantCulture);
            }
            else if (item.localizedPriceString != null)
            {
                // The amount inside the shown price, e.g. 20.00 in "₹20.00".
                decimal.TryParse(Regex.Match(item.localizedPriceString, @"[0-9]+(\.[0-9]+)?").Value, NumberStyles.Number, CultureInfo.InvariantCulture, out item.priceInLocalCurrency);
            }
            if (item.localizedPriceString == null)
            {
                item.localizedPriceString = item.priceInLocalCurrency.ToString(CultureInfo.InvariantCulture);
            }
            item.isoCurrencySymbol = (string)entry["currency"] ?? string.Empty;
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
