/// <summary>
/// Outfit add-ons a milestone chest can give to a character.
/// </summary>
public class Add_On_Rewards
{
	/// <summary>
	/// MysteryBox maps (character, add-on) to a Rewards child and a text key with the add-on's
	/// value as offset 1..7 inside the character's block of seven, so NONE must stay 0 and the
	/// seven pieces must keep this order.
	/// </summary>
	public enum eAddOns
	{
		NONE = 0,
		CROWN = 1,
		BRACELETS = 2,
		BOTTOM_PIECE = 3,
		SHOES = 4,
		BELT = 5,
		CHEST_PLATE = 6,
		ANKLET = 7
	}
}
