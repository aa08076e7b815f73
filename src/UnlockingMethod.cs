/// <summary>
/// How a character or one of its variants is unlocked: NONE (owned from the start), coins
/// (GrindCurrency), tokens (PremiumCurrency), a real-money purchase (IAP) or the subscription.
/// </summary>
public enum UnlockingMethod
{
	NONE,
	GrindCurrency,
	PremiumCurrency,
	IAP,
	Subscription
}
