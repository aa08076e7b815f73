/*
 * Level-design preview of one platform: PlatformSOData supplies prefab indices and local
 * positions, and SpawnToShow instantiates the matching prefabs from LevelDesignHelper's object
 * manager under five holder transforms. Awake clears any leftover children and hides the
 * configurator's own mesh until a spawn. ClearSpawn empties the holders again, so calling it
 * before SpawnToShow avoids stacking a second set of objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformConfigurator : MonoBehaviour {

    public InfiniteObjectGenerator infiniteObjectGenerator;

	[HideInInspector]
	public PlatformSOData platformData;

	public Transform obstaclesHolder;
	public Transform coinGroupHolder;
	public Transform spawnableHolder;
	public Transform sceneHolder;
	public Transform platformHolder;

	/// <summary>
	/// -1 means unset; for sceneIndex it makes SpawnToShow skip the scene object.
	/// </summary>
	[HideInInspector]
	public int platformDataIndex = -1;
	[HideInInspector]
	public int sceneIndex = -1;

	void Awake()
	{
		ClearSpawn ();
		GetComponent<MeshRenderer> ().enabled = false;
	}

	/// <summary>
	/// Pinning every holder to the configurator's origin each frame keeps spawned local positions
	/// relative to the configurator even if a holder is moved.
	/// </summary>
	void Update()
	{
		obstaclesHolder.transform.localPosition = Vector3.zero;
		coinGroupHolder.transform.localPosition = Vector3.zero;
		spawnableHolder.transform.localPosition = Vector3.zero;
		sceneHolder.transform.localPosition = Vector3.zero;
		platformHolder.transform.localPosition = Vector3.zero;
	}

	public void ClearSpawn()
	{
		ClearChilds (obstaclesHolder);
		ClearChilds (coinGroupHolder);
		ClearChilds (spawnableHolder);
		ClearChilds (sceneHolder);
		ClearChilds (platformHolder);
	}

	public static void ClearChilds(Transform parentTransform)
	{
		// DestroyImmediate removes the child at once, so childCount drops on each pass and the
		// loop ends; taking the last child each time keeps the indices of the rest from shifting.
		while (parentTransform.transform.childCount != 0) 
		{
			DestroyImmediate (parentTransform.transform.GetChild(parentTransform.transform.childCount - 1).gameObject);
		}
	}
		
	/// <summary>
	/// platformData must be assigned first, since every loop below reads its lists.
	/// </summary>
	public void SpawnToShow()
	{
		GetComponent<MeshRenderer> ().enabled = true;

		// obstacles and obstaclePositions are parallel lists holding entry ii's prefab index and
		// local position; a negative index logs an error and places nothing.
		for (int ii = 0; ii < platformData.obstacles.Count; ii++)
		{
			ObstacleObject spawnObject = null;
			if (platformData.obstacles [ii] > -1) 
			{
				spawnObject = Instantiate (LevelDesignHelper.instance.infiniteObjectManager.obstacles [platformData.obstacles [ii]]).GetComponent<ObstacleObject>();
				// Parenting first and then setting localPosition places the object relative to the
				// holder.
				spawnObject.transform.parent = obstaclesHolder;
				spawnObject.transform.localPosition = (platformData.obstaclePositions [ii]);
			}
			else 
			{
				Debug.LogError ("Obstacle Index " + ii + " is not Set");
			}
		}

		for (int jj = 0; jj < platformData.coinGroups.Count; jj++) 
		{
			CollidableObject spawnObject = null;
			if (platformData.coinGroups [jj] > -1) 
			{
				spawnObject = Instantiate (LevelDesignHelper.instance.infiniteObjectManager.coins [platformData.coinGroups [jj]]).GetComponent<CollidableObject>();
				spawnObject.transform.parent = coinGroupHolder;
				spawnObject.transform.localPosition = (platformData.coinGroupPositions [jj]);
			}
			else 
			{
				Debug.LogError ("CoinGroup Index " + jj + " is not Set");
			}
		}

		// Every spawnable marker uses the first power-up prefab, one per listed position.
		for (int ii = 0; ii < platformData.spawnablePositions.Count; ii++)
		{
			CollidableObject spawnObject = null;
			spawnObject = Instantiate (LevelDesignHelper.instance.infiniteObjectManager.powerUps [0]);
			spawnObject.transform.parent = spawnableHolder;
			spawnObject.transform.localPosition = (platformData.spawnablePositions [ii]);
		}
        
		GameObject sceneObject = null;
		if(this.sceneIndex != -1)
			{
				sceneObject = Instantiate (LevelDesignHelper.instance.infiniteObjectManager.scenes [this.sceneIndex].gameObject);
				sceneObject.transform.parent = sceneHolder;
			}

		GameObject platformObject = null;
		// The platform is always spawned, so platformObject must be a valid index into the
		// platforms list.
		platformObject = Instantiate (LevelDesignHelper.instance.infiniteObjectManager.platforms[platformData.platformObject].gameObject);
		platformObject.transform.parent = platformHolder;

	}

}
