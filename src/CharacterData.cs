/// <summary>
/// Characters that can collect add-ons, numbered as MysteryBox's add-on layout expects: it takes
/// value - 2 as the character's block, so the first character with add-ons is 2.
/// </summary>
public class CharacterData
{
	public enum eCharacter
	{
		NONE = 0,
		KRISHNA = 1,
		KRISHNA_WARRIOR = 2,
		KRISHNA_MIGHTY = 3,
		KRISHNA_SUPREME = 4
	}
}
