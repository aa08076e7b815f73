/// <summary>
/// One real-money pack as read from GD_RealMoney: name, price text, coins given and the Google
/// Play product id; the reader's other fields (id, description, Apple and Amazon ids) are not kept.
/// </summary>
public class IAPData
{
	string productName;
	string price;
	int coins;
	string googleProductID;

	public void setProductName(string name)
	{
		productName = name;
	}

	public string getProductName()
	{
		return productName;
	}

	public void setProductID(string id) { }

	public void setProductDescription(string description) { }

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

	public void setAppleProductID(string id) { }

	public void setGoogleProductID(string id)
	{
		googleProductID = id;
	}

	public string getGoogleProductID()
	{
		return googleProductID;
	}

	public void setAmazonProductID(string id) { }
}
