/// <summary>
/// Whether a hoverboard, head start or mega head start may be used yet.
/// </summary>
public enum SpecialPowerUpSelectionStates
{
	locked,
	unLocked
}
