using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pools of track objects. Each kind has a list of prototypes (scene objects kept switched
/// off); objectFromPool hands out a free copy of one prototype, making a new copy when none is
/// free, and returnToPool takes it back. The prototypes' appearance rules and probabilities are
/// readied here for the generator.
/// </summary>
public class InfiniteObjectManager : MonoBehaviour
{
	public static InfiniteObjectManager instance;

	public PlatformObject[] platforms = new PlatformObject[0];
	public InfiniteObject[] scenes = new InfiniteObject[0];
	public ObstacleObject[] obstacles = new ObstacleObject[0];
	public CollidableObject[] coins = new CollidableObject[0];
	public PowerUpObject[] powerUps = new PowerUpObject[0];
	public CollidableObject[] collectibles = new CollidableObject[0];

	/// <summary>
	/// Where free copies wait; this object when not set.
	/// </summary>
	public Transform poolParent;

	private Dictionary<ObjectType, List<InfiniteObject>[]> freeObjects = new Dictionary<ObjectType, List<InfiniteObject>[]>();
	private List<InfiniteObject> activeObjects = new List<InfiniteObject>();
	private Dictionary<PowerUpTypes, float> powerUpFrequency = new Dictionary<PowerUpTypes, float>();
	private bool initialized;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		init();
	}

	public void init()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;

		if (poolParent == null)
		{
			poolParent = transform;
		}

		ObjectType[] kinds = { ObjectType.Platform, ObjectType.Scene, ObjectType.Obstacle, ObjectType.Coin, ObjectType.PowerUp, ObjectType.Collectible };
		for (int k = 0; k < kinds.Length; k++)
		{
			InfiniteObject[] prototypes = getPrototypes(kinds[k]);
			List<InfiniteObject>[] lists = new List<InfiniteObject>[prototypes.Length];
			for (int i = 0; i < prototypes.Length; i++)
			{
				lists[i] = new List<InfiniteObject>();
				if (prototypes[i] == null)
				{
					continue;
				}
				prototypes[i].init();
				prototypes[i].localIndex = i;
				prototypes[i].poolType = kinds[k];
				// A kind without its own init (a Collectible, a plain coin) takes its list's kind.
				if (prototypes[i].objectType == ObjectType.Platform && kinds[k] != ObjectType.Platform)
				{
					prototypes[i].objectType = kinds[k];
				}
				// Prototypes are only copied from, never run on the track.
				prototypes[i].gameObject.SetActive(false);
				AppearanceProbability probability = prototypes[i].GetComponent<AppearanceProbability>();
				if (probability != null)
				{
					// Unity's serializer never leaves these lists null; a component added in code can.
					if (probability.occurProbabilities == null)
					{
						probability.occurProbabilities = new DistanceValueList();
					}
					if (probability.noOccurProbabilities == null)
					{
						probability.noOccurProbabilities = new DistanceValueList();
					}
					probability.init();
				}
				CollidableAppearanceRules collidableRules = prototypes[i].GetComponent<CollidableAppearanceRules>();
				if (collidableRules != null && collidableRules.avoidPlatforms == null)
				{
					collidableRules.avoidPlatforms = new List<PlatformPlacementRule>();
				}
			}
			freeObjects[kinds[k]] = lists;
		}

		// Rules learn their own index, and the indices of the platforms they refer to, once every
		// prototype is known.
		for (int k = 0; k < kinds.Length; k++)
		{
			InfiniteObject[] prototypes = getPrototypes(kinds[k]);
			for (int i = 0; i < prototypes.Length; i++)
			{
				if (prototypes[i] == null)
				{
					continue;
				}
				AppearanceRules rules = prototypes[i].GetComponent<AppearanceRules>();
				if (rules == null)
				{
					continue;
				}
				rules.init();
				for (int k2 = 0; k2 < kinds.Length; k2++)
				{
					InfiniteObject[] others = getPrototypes(kinds[k2]);
					for (int j = 0; j < others.Length; j++)
					{
						if (others[j] != null)
						{
							rules.assignIndexToObject(others[j], j);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// FestivalItem copies live in the collectibles list, so they share its pool.
	/// </summary>
	public InfiniteObject[] getPrototypes(ObjectType objectType)
	{
		switch (objectType)
		{
			case ObjectType.Platform: return platforms;
			case ObjectType.Scene: return scenes;
			case ObjectType.Obstacle: return obstacles;
			case ObjectType.Coin: return coins;
			case ObjectType.PowerUp: return powerUps;
			case ObjectType.Collectible:
			case ObjectType.FestivalItem: return collectibles;
		}
		return new InfiniteObject[0];
	}

	private static ObjectType poolKind(ObjectType objectType)
	{
		return objectType == ObjectType.FestivalItem ? ObjectType.Collectible : objectType;
	}

	/// <summary>
	/// A free copy of prototype localIndex of that kind, still switched off; the caller orients and
	/// activates it.
	/// </summary>
	public InfiniteObject objectFromPool(int localIndex, ObjectType objectType)
	{
		init();
		ObjectType kind = poolKind(objectType);
		InfiniteObject[] prototypes = getPrototypes(kind);
		if (localIndex < 0 || localIndex >= prototypes.Length || prototypes[localIndex] == null)
		{
			Debug.LogError("InfiniteObjectManager: no " + objectType + " prototype at index " + localIndex);
			return null;
		}

		List<InfiniteObject> free = freeObjects[kind][localIndex];
		InfiniteObject obj = null;
		while (free.Count > 0 && obj == null)
		{
			obj = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}

		if (obj == null)
		{
			obj = Instantiate(prototypes[localIndex]);
			obj.gameObject.SetActive(false);
			obj.init();
			obj.objectType = prototypes[localIndex].objectType;
		}
		obj.poolType = kind;
		obj.localIndex = localIndex;
		obj.inUse = true;
		activeObjects.Add(obj);
		return obj;
	}

	public void returnToPool(InfiniteObject obj)
	{
		if (obj == null)
		{
			return;
		}
		obj.gameObject.SetActive(false);
		obj.transform.parent = poolParent;
		activeObjects.Remove(obj);
		ObjectType kind = obj.poolType;
		List<InfiniteObject>[] lists;
		if (freeObjects.TryGetValue(kind, out lists) && obj.localIndex >= 0 && obj.localIndex < lists.Length)
		{
			if (!lists[obj.localIndex].Contains(obj))
			{
				lists[obj.localIndex].Add(obj);
			}
		}
	}

	/// <summary>
	/// Drops a destroyed object from the lists.
	/// </summary>
	public void forget(InfiniteObject obj)
	{
		activeObjects.Remove(obj);
		foreach (List<InfiniteObject>[] lists in freeObjects.Values)
		{
			for (int i = 0; i < lists.Length; i++)
			{
				lists[i].Remove(obj);
			}
		}
	}

	/// <summary>
	/// The objects out on the track now, in the order they were taken.
	/// </summary>
	public List<InfiniteObject> getActiveObjects()
	{
		activeObjects.RemoveAll(o => o == null);
		return activeObjects;
	}

	/// <summary>
	/// Sends every object on the track back to its pool.
	/// </summary>
	public void deactivateAll()
	{
		List<InfiniteObject> all = new List<InfiniteObject>(getActiveObjects());
		for (int i = 0; i < all.Count; i++)
		{
			if (all[i] != null && all[i].inUse)
			{
				all[i].deactivate();
			}
		}
		// A portal the player has not crossed refuses deactivate; a new run takes it back anyway.
		List<InfiniteObject> left = new List<InfiniteObject>(getActiveObjects());
		for (int i = 0; i < left.Count; i++)
		{
			left[i].inUse = false;
			left[i].platformParent = null;
			left[i].lane = -1;
			returnToPool(left[i]);
		}
	}

	/// <summary>
	/// The selected character's linked power-up comes more often: its chance grows by the
	/// fraction frequency (0.25: a quarter more; 0 leaves it as it is).
	/// </summary>
	public void SetPowerupFrequency(PowerUpTypes powerUpType, float frequency)
	{
		powerUpFrequency.Clear();
		powerUpFrequency[powerUpType] = 1f + frequency;
	}

	public float getPowerUpFrequency(PowerUpTypes powerUpType)
	{
		float frequency;
		if (powerUpFrequency.TryGetValue(powerUpType, out frequency))
		{
			return frequency;
		}
		return 1f;
	}
}
