using System;

namespace RGPlugins.Billing
{
    /// <summary>
    /// One purchase: the store's order and token, and whether it is owned. Field names follow the
    /// store's receipt JSON, which is read straight into this class.
    /// </summary>
    [Serializable]
    public class PurchaseDetails
    {
        public string productId;
        public string orderId;
        public string purchaseToken;
        public string developerPayload;
        public string originalJson;
        public bool isPurchased;
        public bool isNewPurchase;
        public RGPurchaseType purchaseType;
        public SKUDetails skuDetails;

        public override string ToString()
        {
            return "PurchaseDetails(" + productId + ", order " + orderId + ", " + purchaseType + ", new " + isNewPurchase + ")";
        }
    }
}
