/// <summary>
/// What the generator knows about the spot it is filling: the lanes free there (bit 0 left, bit 1
/// centre, bit 2 right), the section of the track and whether the section has just changed.
/// </summary>
public class ObjectSpawnData
{
	public int slotPositions;
	public int section;
	public int prevSection;
	public bool sectionTransition;

	public ObjectSpawnData()
	{
		slotPositions = CollidableObject.AllLanes;
	}
}
