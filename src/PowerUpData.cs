/// <summary>
/// One single-use booster of the coin store as read from GD_PowerUp: its coin cost and goal
/// distance; the reader's other fields (name, id, description, drop rate, count owned) are not kept.
/// </summary>
public class PowerUpData
{
	int cost;
	int goal;

	public void setProductName(string name) { }

	public void setProductID(string id) { }

	public void setProductDescription(string description) { }

	public void setCost(int value)
	{
		cost = value;
	}

	public int getCost()
	{
		return cost;
	}

	public void setDrop(float value) { }

	public void setGoal(int value)
	{
		goal = value;
	}

	public int getGoal()
	{
		return goal;
	}

	public void setCurrentStatus(int count) { }
}
