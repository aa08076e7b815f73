using System.Collections.Generic;

/// <summary>
/// A shuffled bag of the values 0..count-1, each repeated copies times. Values are drawn one by
/// one; an empty bag is refilled and shuffled again, so every value comes up equally often.
/// </summary>
public class ShuffleData
{
	private List<int> bag = new List<int>();
	private int count;
	private int copies;

	public void Initialize(int count, int copies)
	{
		this.count = count < 1 ? 1 : count;
		this.copies = copies < 1 ? 1 : copies;
		refill();
	}

	private void refill()
	{
		bag.Clear();
		for (int c = 0; c < copies; c++)
		{
			for (int i = 0; i < count; i++)
			{
				bag.Add(i);
			}
		}
		for (int i = bag.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			int t = bag[i];
			bag[i] = bag[j];
			bag[j] = t;
		}
	}

	public static int GetNextShuffledValue(ShuffleData data)
	{
		if (data.bag.Count == 0)
		{
			data.refill();
		}
		int value = data.bag[data.bag.Count - 1];
		data.bag.RemoveAt(data.bag.Count - 1);
		return value;
	}
}
