using System;

/// <summary>
/// One obstacle group of the ObstacleGroup config asset; the asset only keeps the list of them.
/// </summary>
[Serializable]
public class ObstacleGroupData
{
}
