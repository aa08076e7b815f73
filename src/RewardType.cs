/// <summary>
/// Category of a welcome-back ladder entry. A POWERUP entry grants every reward in its list; the
/// others grant their first reward only.
/// </summary>
public enum RewardType
{
	CURRENCY,
	CHARACTER_TOKEN,
	POWERUP,
	BOOSTER,
	MYSTERYBOX
}
