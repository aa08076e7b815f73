using UnityEngine;

/// <summary>
/// Gives the level-design previews (PlatformConfigurator, JumpCoinGroup's preview arc) the pools'
/// prototypes to copy from.
/// </summary>
public class LevelDesignHelper : MonoBehaviour
{
	public static LevelDesignHelper instance;

	public InfiniteObjectManager infiniteObjectManager;

	void Awake()
	{
		instance = this;
		if (infiniteObjectManager == null)
		{
			infiniteObjectManager = InfiniteObjectManager.instance;
		}
	}
}
