using UnityEngine;


/// <summary>
/// This Class Is Used to store objects related to festivals which will be spawned at start of level.
///</summary>
[System.Serializable]
public class FestivalScenes
{
    /// <summary>
    /// Serializable so Unity stores and shows these fields inside the component that holds them.
    /// </summary>
    public string name;
    public SceneObject[] scenes; 
    public InfiniteObjectPersistence startupObjects;
}
