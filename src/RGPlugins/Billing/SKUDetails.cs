/*
 * A serializable record of one product as the store lists it; IAPManager keeps these by productId
 * and shows priceWithLocalCurrencySymbol on price labels.
 */
using System;

namespace RGPlugins.Billing
{
    /// <summary>A product as the store lists it: title, description and price.</summary>
    [Serializable]
    public class SKUDetails
    {
        /// <summary>
        /// Lookups try this exact id first, then the part after its last dot.
        /// </summary>
        public string productId;
        public string title;
        public string description;
        public string price;
        public string priceWithLocalCurrencySymbol;
        public string priceCurrencyCode;
        public RGPurchaseType purchaseType;
        public bool isNewPurchase;

        public override string ToString()
        {
            return productId + " (" + title + ", " + priceWithLocalCurrencySymbol + ")";
        }
    }
}
