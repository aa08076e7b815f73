/// <summary>
/// What a Collectible pickup gives: a revive token, a mystery box or a cap.
/// </summary>
public enum CollectibleType
{
	Revive,
	MysteryBox,
	Cap
}
