/// <summary>
/// Tabs of the "Me" panel. The panel casts the active tab to an index into its per-tab button
/// arrays, so the order here is the order of those arrays.
/// </summary>
public enum SelectableType
{
	characters = 0,
	hoverBoard = 1,
	headStart = 2,
	megaHeadStart = 3
}
