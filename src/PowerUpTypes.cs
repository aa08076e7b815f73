/// <summary>
/// The pickups and boosts of a run. The first four have upgrade levels and timers; the rest are
/// collected counts or boosts bought in the store.
/// </summary>
public enum PowerUpTypes
{
	None,
	CoinMagnet,
	Invincibility,
	SpeedIncrease,
	CoinDoubler,
	JetPack,
	DoubleCoin,
	ScoreBooster,
	HoverBoard,
	Revive,
	MysteryBox,
	MileStone,
	Matki,
	Modak,
	Cap
}
