/*
 * Asset form of a platform layout, created from the LevelDesign/PlatformData menu and read by
 * PlatformConfigurator.SpawnToShow to place prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "PlatformData", menuName = "LevelDesign/PlatformData", order = 0)]
public class PlatformSOData : ScriptableObject {
	public int platformObject = 1;

	/// <summary>
	/// Entry i here is the local position for the prefab index at obstacles[i]; coin groups pair
	/// the same way.
	/// </summary>
	public List<Vector3> obstaclePositions = new List<Vector3> ();
	public List<int> obstacles = new List<int> ();

	public List<Vector3> coinGroupPositions = new List<Vector3> ();
	public List<int> coinGroups = new List<int> ();

	public List<Vector3> spawnablePositions = new List<Vector3> ();
	public List<Vector3> spawnablePositionsAvailable = new List<Vector3> ();
}
