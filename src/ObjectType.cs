/// <summary>
/// The kinds of track object the generator spawns and the pools hold, one pool list per kind.
/// </summary>
public enum ObjectType
{
	Platform,
	Scene,
	Obstacle,
	Coin,
	PowerUp,
	Collectible,
	FestivalItem
}
