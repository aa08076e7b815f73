using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the narrative set up for the selected character: each NarrativeEvent is named after a
/// CharacterType, and InitializeNarrative invokes the ones named after the current character.
/// </summary>
public class NarrativeManager : MonoBehaviour
{
	public static NarrativeManager instance;

	public List<NarrativeEvent> narrativeEvents = new List<NarrativeEvent>();

	void Awake()
	{
		instance = this;
	}

	public void InitializeNarrative()
	{
		string characterName = CharacterManager.instance.CurrentSelChar.ToString();
		foreach (NarrativeEvent narrativeEvent in narrativeEvents)
		{
			if (narrativeEvent.name == characterName)
			{
				narrativeEvent.Invoke();
			}
		}
	}
}
