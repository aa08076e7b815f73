using System;

/// <summary>
/// One point of a DistanceValueList: from this distance on, the value heads toward the next point's.
/// </summary>
[Serializable]
public class DistanceValue
{
	public float distance;
	public float value;

	public DistanceValue(float distance, float value)
	{
		this.distance = distance;
		this.value = value;
	}
}
