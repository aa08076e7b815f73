/// <summary>
/// The playable characters of the "Me" panel. Values are the card order on that panel (the panel
/// casts its card index to this type), so they start at 0 and run without gaps. NONE sits below
/// zero so it never indexes a per-character array.
/// </summary>
public enum CharacterType
{
	NONE = -1,
	POLICE = 0,
	ARMY = 1,
	NAVY = 2,
	AIRFORCE = 3,
	MILITARY = 4,
	CRICKETER = 5,
	MAKKHI = 6,
	MINER = 7,
	PETROLMAN = 8
}
