/// <summary>
/// What a mission counts. The *InRun kinds count within one run; the others add up across runs
/// from the DataManager counters.
/// </summary>
public enum MissionType
{
	DistanceInRun,
	CoinsInRun,
	ScoreInRun,
	TotalDistance,
	CollectMagnets,
	CollectShields,
	CollectSpeedBoosts,
	CollectJetpacks,
	CollectCoinDoublers,
	CollectMysteryBoxes,
	UseHeadStarts,
	UseMegaHeadStarts
}
