/// <summary>
/// What launches an automatic jump: nothing, a trampoline or a skate ramp.
/// </summary>
public enum AutoJumperType
{
	None,
	Trampoline,
	SkateRamp
}
