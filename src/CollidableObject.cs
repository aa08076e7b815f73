using UnityEngine;

/// <summary>
/// A track object the player can touch: it stands in lanes of a platform. slotPositions says which
/// lanes it may take (bit 0 left, bit 1 centre, bit 2 right).
/// </summary>
public class CollidableObject : InfiniteObject
{
	public const int LeftLane = 1;
	public const int CenterLane = 2;
	public const int RightLane = 4;
	public const int AllLanes = LeftLane | CenterLane | RightLane;

	public int slotPositions = AllLanes;

	public virtual void OnEnable()
	{
		if (thisTransform == null)
		{
			thisTransform = transform;
		}
	}

	public int getSlotPositionsMask()
	{
		return slotPositions;
	}

	public static int laneMask(int lane)
	{
		return 1 << lane;
	}
}
