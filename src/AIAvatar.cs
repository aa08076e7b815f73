/// <summary>
/// The enemy's look: the normal chaser, or the special (boss) form during a boss fight.
/// </summary>
public enum AIAvatar
{
	Normal,
	Special
}
