/// <summary>
/// The screens GUIManager.showGUI switches between.
/// </summary>
public enum GUIState
{
	None,
	MainMenu,
	InGame,
	Pause,
	EndGame,
	Store,
	Upgrade,
	Missions,
	MissionComplete,
	LevelUp,
	BadgeUnlock,
	Stats,
	Settings,
	CharacterSelection,
	SpecialPowerUp,
	DailyChallenge,
	FreeSpin,
	TimerMysteryBox,
	DiwaliRewardPanel,
	GPGSPanelOpen
}
