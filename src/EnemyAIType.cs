/// <summary>
/// The enemies that chase the player.
/// </summary>
public enum EnemyAIType
{
	Johny
}
