/// <summary>
/// What a portal does: nothing (Regular), start the boss fight (PortalEntry) or end it (PortalExit).
/// </summary>
public enum StartNodeType
{
	Regular,
	PortalEntry,
	PortalExit
}
