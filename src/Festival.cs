/// <summary>
/// Festival themes the track, the fill bar and the music can take; None is the ordinary game.
/// </summary>
public enum Festival
{
	None,
	Diwali,
	Dussehra,
	Ganesha,
	IndependenceDay,
	Janmasthami,
	RepublicDay,
	Santa,
	SpecialEvent,
	ValentinesDay
}
