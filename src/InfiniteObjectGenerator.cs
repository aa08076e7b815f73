using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the track ahead of the player and moves it past. The player stays at z = 0; each frame
/// the platforms move back by delta (the player's forward speed for that frame) and those fully
/// behind are sent back to their pools. Platforms are chosen by their appearance rules and
/// probabilities at the distance they start at, and each platform is filled row by row: obstacles
/// first (never all three lanes), then a power-up, a collectible and coins in the free lanes.
/// Boss fights open with an entry portal every bossFightInterval and close with an exit portal
/// once the boss is beaten (or after bossFightMaxLength).
/// </summary>
public class InfiniteObjectGenerator : MonoBehaviour
{
	public static InfiniteObjectGenerator instance;

	public float horizon = 150f;
	public float removeBehindDistance = 20f;
	public float laneWidth = 2f;
	public float rowSpacing = 10f;
	public float safeStartDistance = 40f;
	public int maxObstaclesPerRow = 2;
	public int coinsPerLine = 5;
	public float coinSpacing = 2f;
	public float coinHeight = 0.5f;
	public float defaultProbability = 0.1f;

	/// <summary>
	/// Extra z offset of the third row of pickups.
	/// </summary>
	public float RowOffset_3;
	public int PowerUpProbabilityIfInMission = 30;

	public float firstBossFightDistance = 1500f;
	public float bossFightInterval = 3000f;
	public float bossFightMaxLength = 1000f;

	public float sectionLength = 1000f;
	public int sectionCount = 1;

	public UIGrid DailyChallengeGrid;
	public bool[] isLetterBoxFilled = new bool[16];

	[HideInInspector]
	public bool portalOpen;
	[HideInInspector]
	public Vector3 delta;
	[HideInInspector]
	public float CurrentMovingDistance;

	private float spawnedDistance;
	private float nextBossFightDistance;
	private bool entryPortalPending;
	private bool exitPortalPending;
	private bool exitPortalPlaced;
	// From the entry portal's row to the exit portal's row: the boss throws the obstacles there.
	private bool bossZone;
	private int section;
	private int prevSection;
	private bool sectionChanged;
	private List<PlatformObject> activePlatforms = new List<PlatformObject>();
	private ObjectSpawnData spawnData = new ObjectSpawnData();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Clears the track and builds it anew up to the horizon, for a new run.
	/// </summary>
	public void startGeneration()
	{
		InfiniteObjectManager.instance.init();
		InfiniteObjectManager.instance.deactivateAll();
		InfiniteObjectHistory.instance.reset();
		activePlatforms.Clear();
		CurrentMovingDistance = 0f;
		spawnedDistance = 0f;
		delta = Vector3.zero;
		portalOpen = false;
		entryPortalPending = false;
		exitPortalPending = false;
		exitPortalPlaced = false;
		bossZone = false;
		nextBossFightDistance = firstBossFightDistance;
		section = 0;
		prevSection = 0;
		sectionChanged = false;
		resetLetterBoxes();
		fillToHorizon();
	}

	/// <summary>
	/// The letters already picked up today keep their boxes filled.
	/// </summary>
	private void resetLetterBoxes()
	{
		for (int i = 0; i < isLetterBoxFilled.Length; i++)
		{
			isLetterBoxFilled[i] = false;
		}
		string word = GameManager.instance.GetDailyChallengeWord();
		string picked = DataManager.instance.GetActiveDailyChallengePickedUpWord();
		if (string.IsNullOrEmpty(word) || string.IsNullOrEmpty(picked))
		{
			return;
		}
		for (int p = 0; p < picked.Length; p++)
		{
			for (int i = 0; i < word.Length && i < isLetterBoxFilled.Length; i++)
			{
				if (word[i] == picked[p] && !isLetterBoxFilled[i])
				{
					isLetterBoxFilled[i] = true;
					break;
				}
			}
		}
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused || !gm.shouldPlayerRun || PlayerController.instance == null)
		{
			delta = Vector3.zero;
			return;
		}
		moveTrack(PlayerController.instance.forwardSpeed);
	}

	/// <summary>
	/// Moves the track back by distance, drops what is behind and builds what came into reach.
	/// </summary>
	public void moveTrack(float distance)
	{
		delta = Vector3.forward * distance;
		CurrentMovingDistance += distance;

		for (int i = activePlatforms.Count - 1; i >= 0; i--)
		{
			PlatformObject platform = activePlatforms[i];
			if (platform == null || !platform.inUse)
			{
				activePlatforms.RemoveAt(i);
				continue;
			}
			platform.transform.position = platform.transform.position - delta;
			if (platform.transform.position.z + platform.length < -removeBehindDistance)
			{
				activePlatforms.RemoveAt(i);
				platform.deactivate();
			}
		}

		scheduleBossFight();
		fillToHorizon();
	}

	private void scheduleBossFight()
	{
		GameManager gm = GameManager.instance;
		if (!portalOpen && exitPortalPlaced && !gm.isBossFightActive)
		{
			// The exit portal has been crossed: the next fight comes an interval later.
			exitPortalPlaced = false;
			nextBossFightDistance = CurrentMovingDistance + bossFightInterval;
		}
		if (!portalOpen && !entryPortalPending && !exitPortalPlaced && !gm.isBossFightActive && CurrentMovingDistance >= nextBossFightDistance && findPortal(StartNodeType.PortalEntry) >= 0)
		{
			entryPortalPending = true;
		}
		if (gm.isBossFightActive && !exitPortalPending && !exitPortalPlaced && CurrentMovingDistance - gm.bossFightEntryDistance >= bossFightMaxLength)
		{
			spawnExitPortal();
		}
	}

	/// <summary>
	/// The boss is beaten (or the fight ran its length): the exit portal comes next.
	/// </summary>
	public void spawnExitPortal()
	{
		if (!exitPortalPlaced)
		{
			exitPortalPending = true;
		}
	}

	private void fillToHorizon()
	{
		while (spawnedDistance - CurrentMovingDistance < horizon)
		{
			if (!spawnPlatform())
			{
				break;
			}
		}
	}

	private bool spawnPlatform()
	{
		InfiniteObjectManager manager = InfiniteObjectManager.instance;
		if (manager.platforms.Length == 0)
		{
			return false;
		}

		int newSection = sectionCount > 1 ? (int)(spawnedDistance / sectionLength) % sectionCount : 0;
		if (newSection != section)
		{
			prevSection = section;
			section = newSection;
			sectionChanged = true;
		}

		spawnData.slotPositions = CollidableObject.AllLanes;
		spawnData.section = section;
		spawnData.prevSection = prevSection;
		spawnData.sectionTransition = sectionChanged;

		int index = choose(ObjectType.Platform, spawnedDistance, CollidableObject.AllLanes, true);
		if (index < 0 && sectionChanged)
		{
			// No transition platform joins these sections: go on with an ordinary one.
			spawnData.sectionTransition = false;
			index = choose(ObjectType.Platform, spawnedDistance, CollidableObject.AllLanes, true);
		}
		if (index < 0)
		{
			index = 0;
		}
		sectionChanged = false;

		PlatformObject platform = (PlatformObject)manager.objectFromPool(index, ObjectType.Platform);
		if (platform == null)
		{
			return false;
		}
		float startDistance = spawnedDistance;
		platform.orient(new Vector3(0f, 0f, startDistance - CurrentMovingDistance), Quaternion.identity);
		platform.activate();
		activePlatforms.Add(platform);
		InfiniteObjectHistory.instance.objectSpawned(ObjectType.Platform, index, startDistance);
		spawnedDistance += Mathf.Max(platform.length, 1f);

		spawnScene(platform, startDistance);
		for (float localZ = rowSpacing * 0.5f; localZ < platform.length; localZ += rowSpacing)
		{
			spawnRow(platform, localZ, startDistance + localZ);
		}
		return true;
	}

	private void spawnScene(PlatformObject platform, float distance)
	{
		int index = choose(ObjectType.Scene, distance, CollidableObject.AllLanes, true);
		if (index < 0)
		{
			return;
		}
		InfiniteObject scene = InfiniteObjectManager.instance.objectFromPool(index, ObjectType.Scene);
		scene.orient(platform, Vector3.zero, Quaternion.identity);
		scene.activate();
		InfiniteObjectHistory.instance.objectSpawned(ObjectType.Scene, index, distance);
	}

	private void spawnRow(PlatformObject platform, float localZ, float distance)
	{
		if (distance < safeStartDistance)
		{
			return;
		}
		GameManager gm = GameManager.instance;
		spawnData.sectionTransition = false;

		if (entryPortalPending)
		{
			int portal = findPortal(StartNodeType.PortalEntry);
			if (portal >= 0)
			{
				place(platform, ObjectType.Obstacle, portal, 1, localZ, distance);
				portalOpen = true;
				bossZone = true;
			}
			entryPortalPending = false;
			return;
		}
		if (exitPortalPending)
		{
			int portal = findPortal(StartNodeType.PortalExit);
			if (portal >= 0)
			{
				place(platform, ObjectType.Obstacle, portal, 1, localZ, distance);
			}
			exitPortalPending = false;
			exitPortalPlaced = true;
			bossZone = false;
			return;
		}

		int free = CollidableObject.AllLanes;
		List<int> lanes = shuffledLanes();

		// During a boss fight the boss throws its own obstacles.
		if (!bossZone)
		{
			int placed = 0;
			for (int i = 0; i < lanes.Count && placed < Mathf.Min(maxObstaclesPerRow, 2); i++)
			{
				int bit = CollidableObject.laneMask(lanes[i]);
				int index = choose(ObjectType.Obstacle, distance, bit, false);
				if (index >= 0)
				{
					place(platform, ObjectType.Obstacle, index, lanes[i], localZ, distance);
					free &= ~bit;
					placed++;
				}
			}
		}

		// One power-up and one collectible at most in a row, then coins in what is left.
		ObjectType[] pickups = { ObjectType.PowerUp, ObjectType.Collectible };
		for (int p = 0; p < pickups.Length; p++)
		{
			for (int i = 0; i < lanes.Count; i++)
			{
				int bit = CollidableObject.laneMask(lanes[i]);
				if ((free & bit) == 0)
				{
					continue;
				}
				int index = choose(pickups[p], distance, bit, false);
				if (index >= 0)
				{
					place(platform, pickups[p], index, lanes[i], localZ, distance);
					free &= ~bit;
					break;
				}
			}
		}

		for (int i = 0; i < lanes.Count; i++)
		{
			int bit = CollidableObject.laneMask(lanes[i]);
			if ((free & bit) == 0)
			{
				continue;
			}
			int index = choose(ObjectType.Coin, distance, bit, false);
			if (index < 0)
			{
				continue;
			}
			CollidableObject prototype = InfiniteObjectManager.instance.coins[index];
			if (prototype is CoinObject)
			{
				// A single coin prototype is laid as a line along the lane.
				float start = localZ - coinSpacing * (coinsPerLine - 1) * 0.5f;
				for (int c = 0; c < coinsPerLine; c++)
				{
					placeAt(platform, ObjectType.Coin, index, lanes[i], new Vector3(laneX(lanes[i]), coinHeight, start + c * coinSpacing), distance);
				}
			}
			else
			{
				place(platform, ObjectType.Coin, index, lanes[i], localZ, distance);
			}
			free &= ~bit;
		}
	}

	private List<int> shuffledLanes()
	{
		List<int> lanes = new List<int> { 0, 1, 2 };
		for (int i = lanes.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int t = lanes[i];
			lanes[i] = lanes[j];
			lanes[j] = t;
		}
		return lanes;
	}

	public float laneX(int lane)
	{
		return (lane - 1) * laneWidth;
	}

	private InfiniteObject place(PlatformObject platform, ObjectType kind, int index, int lane, float localZ, float distance)
	{
		return placeAt(platform, kind, index, lane, new Vector3(laneX(lane), 0f, localZ), distance);
	}

	private InfiniteObject placeAt(PlatformObject platform, ObjectType kind, int index, int lane, Vector3 localPosition, float distance)
	{
		InfiniteObject obj = InfiniteObjectManager.instance.objectFromPool(index, kind);
		if (obj == null)
		{
			return null;
		}
		obj.lane = lane;
		obj.activate();
		obj.orient(platform, localPosition, Quaternion.identity);
		InfiniteObjectHistory.instance.objectSpawned(kind, index, distance);
		if (obj is DailyChallengeLetter)
		{
			assignLetter(obj);
		}
		return obj;
	}

	/// <summary>
	/// A letter on the track carries the next letter of today's word not yet picked up (or
	/// already on its way): DailyChallengeLetter reads it from the 18th character of its mesh's
	/// name.
	/// </summary>
	private void assignLetter(InfiniteObject letterObject)
	{
		string word = GameManager.instance.GetDailyChallengeWord();
		// The letters already on the track, each of which stands for one missing letter.
		List<char> onTrack = new List<char>();
		List<InfiniteObject> active = InfiniteObjectManager.instance.getActiveObjects();
		for (int i = 0; i < active.Count; i++)
		{
			if (active[i] != letterObject && active[i] is DailyChallengeLetter && active[i].inUse)
			{
				onTrack.Add(active[i].GetComponent<MeshFilter>().mesh.name[LetterMeshPrefix.Length]);
			}
		}
		int letterIndex = -1;
		for (int i = 0; i < word.Length && i < isLetterBoxFilled.Length; i++)
		{
			if (!isLetterBoxFilled[i] && !onTrack.Remove(word[i]))
			{
				letterIndex = i;
				break;
			}
		}
		if (letterIndex < 0)
		{
			// Every missing letter is already ahead: this one is not needed.
			letterObject.deactivate();
			return;
		}
		MeshFilter meshFilter = letterObject.GetComponent<MeshFilter>();
		if (meshFilter == null)
		{
			meshFilter = letterObject.gameObject.AddComponent<MeshFilter>();
		}
		Mesh mesh = new Mesh();
		mesh.name = LetterMeshPrefix + word[letterIndex];
		meshFilter.mesh = mesh;
	}

	/// <summary>
	/// Seventeen characters, so the letter is the name's 18th.
	/// </summary>
	public const string LetterMeshPrefix = "DailyChallengeLtr";

	/// <summary>
	/// Picks one prototype of a kind for a spot, or -1. Each prototype allowed there by its rules
	/// has its own chance (AppearanceProbability at this distance); one roll decides which, if
	/// any, appears. With pickAlways a prototype is always taken when any is allowed.
	/// </summary>
	private int choose(ObjectType kind, float distance, int laneBit, bool pickAlways)
	{
		InfiniteObject[] prototypes = InfiniteObjectManager.instance.getPrototypes(kind);
		List<int> candidates = new List<int>();
		List<float> weights = new List<float>();
		float total = 0f;
		spawnData.slotPositions = laneBit;

		for (int i = 0; i < prototypes.Length; i++)
		{
			InfiniteObject prototype = prototypes[i];
			if (prototype == null || !isEligible(prototype))
			{
				continue;
			}
			CollidableObject collidable = prototype as CollidableObject;
			AppearanceRules rules = prototype.GetComponent<AppearanceRules>();
			if (rules != null)
			{
				if (!rules.canSpawnObject(distance, spawnData))
				{
					continue;
				}
			}
			else if (collidable != null && (collidable.getSlotPositionsMask() & laneBit) == 0)
			{
				continue;
			}

			float weight = probabilityOf(prototype, distance);
			if (weight <= 0f)
			{
				continue;
			}
			candidates.Add(i);
			weights.Add(weight);
			total += weight;
		}

		if (candidates.Count == 0)
		{
			return -1;
		}
		float roll = Random.value * (pickAlways || total > 1f ? total : 1f);
		float cumulative = 0f;
		for (int i = 0; i < candidates.Count; i++)
		{
			cumulative += weights[i];
			if (roll < cumulative)
			{
				return candidates[i];
			}
		}
		return pickAlways ? candidates[candidates.Count - 1] : -1;
	}

	private float probabilityOf(InfiniteObject prototype, float distance)
	{
		AppearanceProbability probability = prototype.GetComponent<AppearanceProbability>();
		float weight = probability != null ? probability.getProbability(distance) : defaultProbability;

		PowerUpObject powerUp = prototype as PowerUpObject;
		if (powerUp != null)
		{
			weight *= InfiniteObjectManager.instance.getPowerUpFrequency(powerUp.powerUpType);
		}

		// The A/B payload may set the chances of the collectibles, in percent.
		Collectible collectible = prototype as Collectible;
		if (collectible != null && ABTestingManager.Instance.PayloadData != null && ABTestingManager.Instance.PayloadData.CollectibleProbabilities != null)
		{
			List<CollectibleProbability> list = ABTestingManager.Instance.PayloadData.CollectibleProbabilities;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Type == collectible.collectibleType)
				{
					weight = list[i].Probability / 100f;
					break;
				}
			}
		}
		return weight;
	}

	/// <summary>
	/// Portals and boss projectiles are placed only by the boss fight; festival pickups only while
	/// their festival runs; sponsor items only with branding on; letters only while the daily word
	/// is not complete.
	/// </summary>
	private bool isEligible(InfiniteObject prototype)
	{
		GameManager gm = GameManager.instance;
		if (prototype is PortalObject || prototype is ShambalaProjectile)
		{
			return false;
		}
		if (prototype is AdItemObject)
		{
			return gm.brandingManager != null && gm.brandingManager.IsBrandingEnabled;
		}
		if (prototype is DailyChallengeLetter)
		{
			string word = gm.GetDailyChallengeWord();
			return !string.IsNullOrEmpty(word) && DataManager.instance.GetActiveDailyChallengePickedUpWord().Length < word.Length;
		}
		PowerUpObject powerUp = prototype as PowerUpObject;
		if (powerUp != null)
		{
			if (powerUp.powerUpType == PowerUpTypes.JetPack && !gm.jetsEnabled)
			{
				return false;
			}
			if (powerUp.powerUpType == PowerUpTypes.Matki)
			{
				return gm.activeFestival == Festival.Janmasthami || gm.activeFestival == Festival.Santa || gm.activeFestival == Festival.RepublicDay;
			}
			if (powerUp.powerUpType == PowerUpTypes.Modak)
			{
				return gm.activeFestival != Festival.None && gm.activeFestival != Festival.Janmasthami && gm.activeFestival != Festival.Santa && gm.activeFestival != Festival.RepublicDay;
			}
		}
		return true;
	}

	private int findPortal(StartNodeType portalType)
	{
		ObstacleObject[] obstacles = InfiniteObjectManager.instance.obstacles;
		for (int i = 0; i < obstacles.Length; i++)
		{
			PortalObject portal = obstacles[i] as PortalObject;
			if (portal != null && portal.portalType == portalType)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The boss's projectile of that kind: a free copy placed at a world position, or null.
	/// </summary>
	public ShambalaProjectile spawnProjectile(ShambalaAttackTypes projectileType, Vector3 position)
	{
		ObstacleObject[] obstacles = InfiniteObjectManager.instance.obstacles;
		for (int i = 0; i < obstacles.Length; i++)
		{
			ShambalaProjectile projectile = obstacles[i] as ShambalaProjectile;
			if (projectile != null && projectile.projectileType == projectileType)
			{
				ShambalaProjectile copy = (ShambalaProjectile)InfiniteObjectManager.instance.objectFromPool(i, ObjectType.Obstacle);
				copy.orient(position, Quaternion.identity);
				copy.lane = Mathf.RoundToInt(position.x / laneWidth) + 1;
				copy.activate();
				return copy;
			}
		}
		return null;
	}

	/// <summary>
	/// Sends back every obstacle ahead of the player (sponsor reward, revive).
	/// </summary>
	public void ClearFrontObstacles()
	{
		List<InfiniteObject> active = new List<InfiniteObject>(InfiniteObjectManager.instance.getActiveObjects());
		for (int i = 0; i < active.Count; i++)
		{
			ObstacleObject obstacle = active[i] as ObstacleObject;
			if (obstacle != null && obstacle.inUse && !(obstacle is PortalObject) && obstacle.transform.position.z > -1f)
			{
				obstacle.deactivate();
			}
		}
	}
}
