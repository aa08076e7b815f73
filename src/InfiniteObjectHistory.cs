using System.Collections.Generic;

/// <summary>
/// Remembers what the generator has spawned: for each kind the prototype index placed last, and
/// for each prototype the distance it was last placed at, which the appearance rules read.
/// </summary>
public class InfiniteObjectHistory
{
	private static InfiniteObjectHistory _instance;
	public static InfiniteObjectHistory instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new InfiniteObjectHistory();
			}
			return _instance;
		}
	}

	private Dictionary<ObjectType, int> lastLocalIndex = new Dictionary<ObjectType, int>();
	private Dictionary<long, float> lastSpawnDistance = new Dictionary<long, float>();

	public void reset()
	{
		lastLocalIndex.Clear();
		lastSpawnDistance.Clear();
	}

	public void objectSpawned(ObjectType objectType, int localIndex, float distance)
	{
		lastLocalIndex[objectType] = localIndex;
		lastSpawnDistance[key(objectType, localIndex)] = distance;
	}

	/// <summary>
	/// -1 when nothing of that kind has been placed yet.
	/// </summary>
	public int getLastLocalIndex(ObjectType objectType)
	{
		int index;
		if (lastLocalIndex.TryGetValue(objectType, out index))
		{
			return index;
		}
		return -1;
	}

	/// <summary>
	/// Negative infinity when that prototype has not been placed yet.
	/// </summary>
	public float getLastSpawnDistance(ObjectType objectType, int localIndex)
	{
		float distance;
		if (lastSpawnDistance.TryGetValue(key(objectType, localIndex), out distance))
		{
			return distance;
		}
		return float.NegativeInfinity;
	}

	private static long key(ObjectType objectType, int localIndex)
	{
		return ((long)objectType << 32) | (uint)localIndex;
	}
}
