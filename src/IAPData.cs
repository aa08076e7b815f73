/// <summary>
/// One real-money pack as read from GD_RealMoney: name, description, price text, coins given and
/// the product id on each store.
/// </summary>
public class IAPData
{
	string productName;
	string productID;
	string productDescription;
	string price;
	int coins;
	string appleProductID;
	string googleProductID;
	string amazonProductID;

	public void setProductName(string name)
	{
		productName = name;
	}

	public string getProductName()
	{
		return productName;
	}

	public void setProductID(string id)
	{
		productID = id;
	}

	public void setProductDescription(string description)
	{
		productDescription = description;
	}

	public void setPrice(string cost)
	{
		price = cost;
	}

	public string getPrice()
	{
		return price;
	}

	public void setCoins(int value)
	{
		coins = value;
	}

	public int getCoins()
	{
		return coins;
	}

	public void setAppleProductID(string id)
	{
		appleProductID = id;
	}

	public void setGoogleProductID(string id)
	{
		googleProductID = id;
	}

	public string getGoogleProductID()
	{
		return googleProductID;
	}

	public void setAmazonProductID(string id)
	{
		amazonProductID = id;
	}
}
