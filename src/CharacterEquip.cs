/// <summary>
/// Outfit progress of an add-on character; MysteryBox reads it from PlayerPrefs under the
/// character's name followed by "state".
/// </summary>
public class CharacterEquip
{
	/// <summary>
	/// STAGE1: the first outfit stage is reached, STAGE2: fully equipped.
	/// </summary>
	public enum CharacterState
	{
		STAGE1,
		STAGE2
	}
}
