using System;

/// <summary>
/// The sponsor-item settings: whether branding runs, how many items fill the meter, and the
/// reward the full meter gives.
/// </summary>
[Serializable]
public class BrandingData
{
	public bool IsEnabled;
	public int CollectionTarget = 5;
	public int rewardQty = 100;
	public PowerUpDataManager.eRewardType rewardType = PowerUpDataManager.eRewardType.COINS;
}
