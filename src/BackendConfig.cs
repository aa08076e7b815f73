/*
 * ScriptableObject holding BackendData that is saved through SyncManager to a text file under the
 * project's Assets folder, or loaded either through SyncManager's plugin path or by parsing that
 * local file as JSON.
 */
using System.IO;
using UnityEngine;

[CreateAssetMenu(fileName = "BackendConfig", menuName = "Config/BackendConfig", order = 0)]
public class BackendConfig : ScriptableObject
{
    public const string projectFilePath = "Resources\\WelvinorGamesData\\game_variable_api_files\\cdn_files\\BackendConfig.txt";

    public BackendData data;

    public void SaveData()
    {
        SyncManager.SaveData(data,projectFilePath, true);
    }

    public void ReadDataFromPlugin()
    {
        data = SyncManager.ReadDataFromPlugin<BackendData>("BackendConfig.txt", false);
    }

    public void ReadDataFromLocalFile()
    {
        // In the editor Application.dataPath is the Assets folder, so the relative path resolves
        // inside the project.
        string filePath = Path.Combine(Application.dataPath, projectFilePath);
        StreamReader reader = new StreamReader(filePath);
        string jsonString = reader.ReadToEnd();
        reader.Close();
        // FromJson builds a new object, replacing data wholesale; fields absent from the text keep
        // BackendData's defaults.
        data = JsonUtility.FromJson<BackendData>(jsonString);
        Debug.LogError(jsonString);
    }

    public void CreatePMFile()
    {
        SaveData();
    }

    public void ReloadFromPMFile()
    {
        ReadDataFromLocalFile();
    }
}
