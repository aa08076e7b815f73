/*
 * Serializable plain-data form of a platform layout that mirrors PlatformSOData and adds a name;
 * PlatformSaveData wraps an array of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlatformData
{
    public string name;

    public int platformObject = 1 ;

    /// <summary>
    /// Paired by index with obstacles, which holds prefab indices.
    /// </summary>
    public List<Vector3> obstaclePositions = new List<Vector3> ();
    public List<int> obstacles = new List<int> ();

    public List<Vector3> coinGroupPositions = new List<Vector3>();
    public List<int> coinGroups = new List<int>();

    public List<Vector3> spawnablePositions = new List<Vector3>();
    public List<Vector3> spawnablePositionsAvailable = new List<Vector3> ();
}

[Serializable]
public class PlatformSaveData
{
    public PlatformData[] platformDatas;
}
