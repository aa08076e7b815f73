/*
 * Unity asset, created from the Config/ObstacleGroups menu, holding ObstacleGroupData entries.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "ObstacleGroupData", menuName = "Config/ObstacleGroups", order = 0)]
public class ObstacleGroup : ScriptableObject
{
	/// <summary>
	/// Kept off the default inspector but still serialized.
	/// </summary>
	[HideInInspector]
	public List<ObstacleGroupData> groups = new List<ObstacleGroupData>();
}
