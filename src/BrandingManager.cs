/*
 * Supplies branding content: a shuffled index sequence sized by the configured collection target,
 * meshes looked up by index, a persisted count of collected items, a coin reward and randomly
 * chosen ad-board textures. Configuration is read from brandingConfig.data, so brandingConfig must
 * be assigned before Awake, which builds the shuffle from collectionTarget. Setting the collected
 * count writes PlayerPrefs, refreshes the cache and asks TopLeftPanel to animate its fill level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BrandingManager : MonoBehaviour
{
	#region Public_Variables

	public BrandingConfigData brandingConfig;
	public List<Mesh> brandingObjects;
	public AdBoardTextures[] adBoardTextures;

	// Floats
	public float fillDuration = 1f;

	#endregion
	
	#region Private_Variables
	
	// Ints
	private int currColorIndex;
	/// <summary>
	/// -1 marks the cache as not loaded; the first read fills it from PlayerPrefs, which gives 0
	/// when the key is absent.
	/// </summary>
	private int brandingItemCollectionCount = -1;
	
	private ShuffleData brandingObjectData = null;
	
	#endregion
	
	#region Properties

	public bool IsBrandingEnabled
	{
		get{return brandingConfig.data.IsEnabled;}
	}
	
	public int collectionTarget
	{
		get{return brandingConfig.data.CollectionTarget;}
	}
	
	public int rewardAmount
	{
		get{return brandingConfig.data.rewardQty;}
	}
	
	public int brandingItemCollected
	{
		get 
		{
			if(brandingItemCollectionCount == -1)
			{
				brandingItemCollectionCount = PlayerPrefs.GetInt("brandingItemCollected");
			}

			return brandingItemCollectionCount;
		}
		set
		{

			PlayerPrefs.SetInt("brandingItemCollected",value);
			brandingItemCollectionCount = value;
			TopLeftPanel.instance.AnimateFillLevel();
		}
	}

	public int GetBrandingItemIndex
	{
		get
		{
			// Every read draws from the shuffle rather than returning a stored value.
			int idx = ShuffleData.GetNextShuffledValue(brandingObjectData);
			Debug.LogError ("GetColor index :" + idx);
			return idx;
		}
	}

	#endregion

	void Awake()
	{
		brandingObjectData = new ShuffleData();
		brandingObjectData.Initialize(collectionTarget,1);
	}
	public Mesh GetNextMesh(int index)
	{
		return brandingObjects[index];
	}

	public void GiveAdReward()
	{
		if (GameManager.instance.brandingManager.brandingConfig.data.rewardType == PowerUpDataManager.eRewardType.COINS)
		{
			DataManager.instance.addToCoins( GameManager.instance.brandingManager.brandingConfig.data.rewardQty);
		}
	}

	public Texture GetCustomAdBoardImage(AdBoardType boardType)
	{
		int arrayLength = 0;
		int randomIndex = 0;
		Texture tex = null;
		switch (boardType) 
		{
		case AdBoardType.Image_1x1:
		{
			arrayLength = adBoardTextures[GameManager.instance.CustomAdBoardImage].image_1x1.Length;
			// Random.Range with int arguments excludes the max, so length 3 yields 0, 1 or 2;
			// GameManager.instance.CustomAdBoardImage picks the texture set, and any board type
			// not listed leaves tex null.
			randomIndex = arrayLength <= 1 ? 0 : UnityEngine.Random.Range(0,arrayLength);
			tex = adBoardTextures[GameManager.instance.CustomAdBoardImage].image_1x1[randomIndex];
			break;
		}
		case AdBoardType.Image_2x1:
		{
			arrayLength = adBoardTextures[GameManager.instance.CustomAdBoardImage].image_2x1.Length;
			randomIndex = arrayLength <= 1 ? 0 : UnityEngine.Random.Range(0,arrayLength);
			tex = adBoardTextures[GameManager.instance.CustomAdBoardImage].image_2x1[randomIndex];
			break;
		}
		case AdBoardType.Image_Banner:
		{
			arrayLength = adBoardTextures[GameManager.instance.CustomAdBoardImage].image_banner.Length;
			randomIndex = arrayLength <= 1 ? 0 : UnityEngine.Random.Range(0,arrayLength);
			tex = adBoardTextures[GameManager.instance.CustomAdBoardImage].image_banner[randomIndex];
			break;
		}
		};
		
		return tex;
	}
}

[Serializable]
public class AdBoardTextures
{
	public Texture[] image_1x1;
	public Texture[] image_2x1;
	public Texture[] image_banner;
}
