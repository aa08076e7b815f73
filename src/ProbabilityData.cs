using System;
using System.Collections.Generic;

/// <summary>
/// Chances (out of 100) with which a milestone chest picks the add-on character. Row n of
/// m_probability applies when n characters are fully equipped; its entries follow the order of
/// the characters still to equip.
/// </summary>
[Serializable]
public class ProbabilityData
{
	[Serializable]
	public class Chance
	{
		public int probability;
	}

	[Serializable]
	public class Probability
	{
		public List<Chance> m_probability = new List<Chance>();
	}

	public List<Probability> m_probability = new List<Probability>();
}
