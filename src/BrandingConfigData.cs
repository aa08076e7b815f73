using UnityEngine;

/// <summary>
/// Sponsor-item settings, read from the shipped remote-settings file BrandingConfig in Resources.
/// </summary>
public class BrandingConfigData : ScriptableObject
{
	public BrandingData data = new BrandingData();

	public void ReadData()
	{
		TextAsset file = Resources.Load<TextAsset>("BrandingConfig");
		if (file != null && !string.IsNullOrEmpty(file.text))
		{
			data = JsonUtility.FromJson<BrandingData>(file.text);
		}
	}
}
