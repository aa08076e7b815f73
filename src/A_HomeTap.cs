/// <summary>
/// Main-menu buttons reported to analytics when tapped.
/// </summary>
public enum A_HomeTap
{
	Play,
	Shop,
	Missions,
	Me,
	Settings,
	Leaderboard,
	GPGS,
	MoreGames,
	DailyChallenge,
	Spin_Wheel,
	Gift_Box,
	WatchVideo
}
