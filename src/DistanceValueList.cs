using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value that changes with the distance run: points (distance, value) sorted by distance, read
/// with straight-line blending between neighbours. Before the first point the first value holds,
/// after the last point the last value holds; with loop set, distances past the last point start
/// again from the first.
/// </summary>
[Serializable]
public class DistanceValueList
{
	public List<DistanceValue> values = new List<DistanceValue>();
	public bool loop;
	public float loopBackToDistance;

	public DistanceValueList()
	{
	}

	public DistanceValueList(params float[] distanceValuePairs)
	{
		for (int i = 0; i + 1 < distanceValuePairs.Length; i += 2)
		{
			values.Add(new DistanceValue(distanceValuePairs[i], distanceValuePairs[i + 1]));
		}
		init();
	}

	public void init()
	{
		values.Sort((a, b) => a.distance.CompareTo(b.distance));
	}

	public int count()
	{
		return values.Count;
	}

	public float getValue(float distance)
	{
		if (values.Count == 0)
		{
			return 0f;
		}

		float last = values[values.Count - 1].distance;
		if (loop && distance > last && last > loopBackToDistance)
		{
			float span = last - loopBackToDistance;
			distance = loopBackToDistance + ((distance - loopBackToDistance) % span);
		}

		if (distance <= values[0].distance)
		{
			return values[0].value;
		}

		for (int i = 1; i < values.Count; i++)
		{
			if (distance < values[i].distance)
			{
				DistanceValue prev = values[i - 1];
				DistanceValue next = values[i];
				float t = (distance - prev.distance) / (next.distance - prev.distance);
				return Mathf.Lerp(prev.value, next.value, t);
			}
		}

		return values[values.Count - 1].value;
	}
}
