/*
 * Serializable data containers: the flattened node graph with its start node positions and group
 * data, and a named list of obstacle objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class PlatformGroupCanvasData 
{
   public List<PlatformGroupNodeData> nodes=new List<PlatformGroupNodeData>();
   public List<int> startnodeIndices = new List<int>();
   public List<PlatformGroupData> platformGroupDatas = new List<PlatformGroupData>();
}
[Serializable]
public class ObstacleList
{
    public string groupName;
    public ObstacleObject[] obstacles;
}
