/// <summary>
/// The currency the player is short of when the insufficient-currency popup opens.
/// </summary>
public enum InsufficientType
{
	Coins,
	Tokens
}
