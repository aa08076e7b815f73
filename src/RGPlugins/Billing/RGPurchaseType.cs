namespace RGPlugins.Billing
{
    /// <summary>
    /// How a product is sold. The upper-case names are the ones the store screens use; they are the
    /// same values as the mixed-case ones the billing adapter maps.
    /// </summary>
    public enum RGPurchaseType
    {
        Unknown,
        Consumable,
        NonConsumable,
        Subscription,
        CONSUMABLE = Consumable,
        NON_CONSUMABLE = NonConsumable
    }
}
