/// <summary>
/// Names four character types plus NONE (-1), with MAX equal to their count.
/// </summary>
public enum CharacterTypes
{

    NONE = -1,
    POLICE = 0,
    ARMY = 1,
    NAVY = 2,
    AIRFORCE = 3,
    MAX = 4
}
