using UnityEngine;
using RGPlugins;

/// <summary>
/// Welcome-back settings, read from the remote-settings file WelcomeBackConfig.txt, as
/// FreeCoinsMenuManager reads its own.
/// </summary>
[CreateAssetMenu(fileName = "WelcomeBackConfig", menuName = "Config/WelcomeBackConfig", order = 1)]
public class WelcomeBackConfig : ScriptableObject
{
	public WelcomeBackData data;

	/// <summary>
	/// Keeps the data already held when the plugin has no file.
	/// </summary>
	public void ReadDataFromPlugin()
	{
		string json = PluginsManager.GetFileData("WelcomeBackConfig.txt");
		if (json != null)
		{
			data = JsonUtility.FromJson<WelcomeBackData>(json);
		}
	}
}
