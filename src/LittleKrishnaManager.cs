using UnityEngine;

/// <summary>
/// Keeps the character picked on the character-selection screen (saved in PlayerPrefs), counts
/// the revives used this session and buys the first coin pack. Made on first use, like
/// SpinWheelTimer.
/// </summary>
public class LittleKrishnaManager : MonoBehaviour
{
	public enum Character
	{
		KRISHNA,
		KRISHNA_WARRIOR,
		KRISHNA_MIGHTY,
		KRISHNA_SUPREME,
		RADHA,
		WARRIOR_KRISHNA
	}

	private const string CURRENT_CHARACTER_KEY = "LK_CurrentCharacter";

	/// <summary>Revives bought with tokens since the game started.</summary>
	public static int Revive_Count;

	public Character currentcharacter;

	private static LittleKrishnaManager instance;

	public static LittleKrishnaManager Instance
	{
		get
		{
			// Unity's null check is also true for a destroyed object, so a scene change makes a
			// new one here.
			if (instance == null)
			{
				GameObject managerObject = new GameObject();
				managerObject.name = "LittleKrishnaManager";
				instance = managerObject.AddComponent<LittleKrishnaManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		currentcharacter = (Character)PlayerPrefs.GetInt(CURRENT_CHARACTER_KEY, (int)Character.KRISHNA);
	}

	public void SetCharacter(Character character)
	{
		currentcharacter = character;
		PlayerPrefs.SetInt(CURRENT_CHARACTER_KEY, (int)character);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Buys the first real-money pack of the store data as a consumable.
	/// </summary>
	public void BuyCoinPack1()
	{
		string productId = StoreData.instance.iapData[0].getGoogleProductID();
		IAPManager.Instance.PurchaseIAPItem(productId, RGPlugins.Billing.RGPurchaseType.CONSUMABLE, string.Empty);
	}
}
