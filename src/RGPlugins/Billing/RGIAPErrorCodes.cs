namespace RGPlugins.Billing
{
    /// <summary>Result codes of billing calls, as the billing adapter reports them.</summary>
    public enum RGIAPErrorCodes
    {
        BILLING_RESPONSE_RESULT_OK,
        BILLING_RESPONSE_RESULT_ERROR,
        BILLING_RESPONSE_RESULT_SERVICE_UNAVAILABLE,
        PURCHASE_FAILURE_REASON_BILLING_UNAVAILABLE,
        PURCHASE_FAILURE_REASON_USER_CANCELLED,
        PURCHASE_FAILURE_REASON_UNKNOWN
    }
}
