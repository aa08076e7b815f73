using UnityEngine;

/// <summary>
/// Base rules for when a track object may be placed: not before minDistance, not past maxDistance
/// (zero means no limit), and not again within minDistanceBetweenSpawns of its own last placement.
/// Subclasses add platform, lane and power-up conditions.
/// </summary>
public class AppearanceRules : MonoBehaviour
{
	public float minDistance;
	public float maxDistance;
	public float minDistanceBetweenSpawns;

	protected InfiniteObject thisInfiniteObject;
	protected InfiniteObjectHistory infiniteObjectHistory;
	protected int thisObjectIndex = -1;

	public virtual void init()
	{
		thisInfiniteObject = GetComponent<InfiniteObject>();
		infiniteObjectHistory = InfiniteObjectHistory.instance;
	}

	/// <summary>
	/// The manager calls this with every prototype and its pool index; the rule keeps its own.
	/// </summary>
	public virtual void assignIndexToObject(InfiniteObject infiniteObject, int index)
	{
		if (infiniteObject == thisInfiniteObject)
		{
			thisObjectIndex = index;
		}
	}

	public virtual bool canSpawnObject(float distance, ObjectSpawnData spawnData)
	{
		if (distance < minDistance)
		{
			return false;
		}

		if (maxDistance > 0f && distance > maxDistance)
		{
			return false;
		}

		if (minDistanceBetweenSpawns > 0f && thisInfiniteObject != null && thisObjectIndex >= 0)
		{
			float last = infiniteObjectHistory.getLastSpawnDistance(thisInfiniteObject.poolType, thisObjectIndex);
			if (distance - last < minDistanceBetweenSpawns)
			{
				return false;
			}
		}

		return true;
	}
}
