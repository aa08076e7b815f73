/// <summary>
/// The special power-up running in a run: none, the head start or the mega head start.
/// </summary>
public enum SpecialPowerUpTypes
{
	None,
	HeadStart,
	MegaHeadStart
}
