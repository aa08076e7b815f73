using UnityEngine;

/// <summary>
/// Debug messages of the game, printed in debug builds only.
/// </summary>
public static class DebugUtils
{
	public static void Log(string message)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(message);
		}
	}

	/// <summary>A second channel for the character-selection and reward messages.</summary>
	public static void Log1(string message)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(message);
		}
	}
}
