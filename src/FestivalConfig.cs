using UnityEngine;

/// <summary>
/// The festival running now and its pickups' tuning, read from the shipped remote-settings file
/// FestivalConfig in Resources.
/// </summary>
public class FestivalConfig : ScriptableObject
{
	public FestivalSaveData data = new FestivalSaveData();

	public void ReadData()
	{
		TextAsset file = Resources.Load<TextAsset>("FestivalConfig");
		if (file != null && !string.IsNullOrEmpty(file.text))
		{
			data = JsonUtility.FromJson<FestivalSaveData>(file.text);
		}
		if (data.matkiData == null)
		{
			data.matkiData = new MatkiPowerUpData();
		}
		if (data.modakData == null)
		{
			data.modakData = new ModakCollectibleData();
		}
	}
}
