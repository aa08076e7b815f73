/*
 * Weighted reward table for the free coins menu, kept as a ScriptableObject asset. An editor
 * context-menu action writes the table as JSON to FreeCoinsMenuData.txt under AssetPath, the same
 * file name that FreeCoinsMenuManager reads back at runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[System.Serializable]
public class FreeCoinsMenuReward {
    public PowerUpDataManager.eRewardType Reward;
    public int Quantity;
    public int weightage;
}

[CreateAssetMenu(fileName = "FreeCoinsMenuData", menuName = "Little Singham/FreeCoinsMenuData", order = 3)]
public class FreeCoinsMenuData : ScriptableObject
{
    string AssetPath = "Assets/Resources/SeldeTroData/game_variable_api_files/cdn_files/";
    public List<FreeCoinsMenuReward> FreeCoinsMenuDataList = new List<FreeCoinsMenuReward> ();

    [ContextMenu ("Save to Json", false, 0)]
    void SaveJson ()
    {
        string path = AssetPath + "/FreeCoinsMenuData.txt";
        string jsonString;
        // JsonUtility writes only the public list, because the private AssetPath field is not
        // serialized.
        jsonString = JsonUtility.ToJson (this);

        // FileMode.Create replaces any existing file of that name.
        using (var fileStream = new FileStream (path, FileMode.Create)) {
            using (var writer = new StreamWriter (fileStream)) {

                writer.Write (jsonString);
            }
        }
    }

}
