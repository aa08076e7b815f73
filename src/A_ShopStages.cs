/// <summary>
/// Store tabs reported to analytics when opened.
/// </summary>
public enum A_ShopStages
{
	Store,
	Upgrades,
	Boosters
}
