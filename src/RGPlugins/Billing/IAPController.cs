using System.Collections.Generic;

namespace RGPlugins.Billing
{
    /// <summary>
    /// Remembers how each product is sold, as the game names it when it buys or queries the
    /// product, so that store events about a product can be typed.
    /// </summary>
    public static class IAPController
    {
        private static readonly Dictionary<string, RGPurchaseType> purchaseTypes = new Dictionary<string, RGPurchaseType>();

        public static void SetRGPurchaseType(string productId, RGPurchaseType purchaseType)
        {
            purchaseTypes[productId] = purchaseType;
        }

        public static RGPurchaseType GetRGPurchaseType(string productId)
        {
            RGPurchaseType purchaseType;
            if (productId != null && purchaseTypes.TryGetValue(productId, out purchaseType))
            {
                return purchaseType;
            }
            return RGPurchaseType.Unknown;
        }
    }
}
