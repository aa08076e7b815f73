/// <summary>
/// One single-use booster of the coin store as read from GD_PowerUp: name, coin cost, drop rate,
/// goal distance and the count the player owns.
/// </summary>
public class PowerUpData
{
	string productName;
	string productID;
	string productDescription;
	int cost;
	float drop;
	int goal;
	int currentStatus;

	public void setProductName(string name)
	{
		productName = name;
	}

	public void setProductID(string id)
	{
		productID = id;
	}

	public void setProductDescription(string description)
	{
		productDescription = description;
	}

	public void setCost(int value)
	{
		cost = value;
	}

	public int getCost()
	{
		return cost;
	}

	public void setDrop(float value)
	{
		drop = value;
	}

	public void setGoal(int value)
	{
		goal = value;
	}

	public int getGoal()
	{
		return goal;
	}

	/// <summary>The count owned.</summary>
	public void setCurrentStatus(int count)
	{
		currentStatus = count;
	}
}
