/*
 * Stores one integer price, 0 until setPrice is called.
 */
using UnityEngine;

public class CustomizationData 
{
	int price;

	public void setPrice(int cost)
	{
		price = cost;
	}

	public int getPrice()
	{
		return price;
	}
}
