using UnityEngine;

/// <summary>
/// The coins in the sky during a flight (jetpack, matki): a number of coin groups, one every
/// groupSpacing of distance flown. The flying player takes every group it passes, so each is
/// credited to the run as the distance goes by; the rest are dropped when the flight ends.
/// </summary>
public class FlyCoinsManager : MonoBehaviour
{
	public static FlyCoinsManager instance;

	public float groupSpacing = 1f;
	public int coinsPerGroup = 1;

	[HideInInspector]
	public int groupsToSpawn;
	[HideInInspector]
	public int groupsSpawned;
	[HideInInspector]
	public bool spawning;

	private float distanceSinceLastGroup;

	void Awake()
	{
		instance = this;
	}

	public void SetTotalCoinGroupsToSpawn(float groups)
	{
		groupsToSpawn = Mathf.Max(0, Mathf.RoundToInt(groups));
	}

	public void SpawnSkyCoins()
	{
		groupsSpawned = 0;
		distanceSinceLastGroup = 0f;
		spawning = groupsToSpawn > 0;
	}

	public void StopSkyCoins()
	{
		spawning = false;
		groupsToSpawn = 0;
		groupsSpawned = 0;
	}

	void Update()
	{
		if (!spawning)
		{
			return;
		}
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused || !gm.shouldPlayerRun)
		{
			return;
		}
		if (!PlayerController.instance.isFlying)
		{
			StopSkyCoins();
			return;
		}

		distanceSinceLastGroup += InfiniteObjectGenerator.instance.delta.z;
		while (distanceSinceLastGroup >= groupSpacing && groupsSpawned < groupsToSpawn)
		{
			distanceSinceLastGroup -= groupSpacing;
			groupsSpawned++;
			gm.coinCollected(coinsPerGroup);
		}
		if (groupsSpawned >= groupsToSpawn)
		{
			spawning = false;
		}
	}
}
