/*
 * Mirrors the main menu layout for the selected language by moving buttons between left and right
 * anchors (and top-left and top-right ones) and swapping their local positions. Start picks the
 * layout once from DataManager's language. OnEnable asks DataManager to refresh the coin total
 * each time the menu is shown.
 */
using UnityEngine;

public class ArabicMenu : MonoBehaviour
{
	public GameObject Store_GO;
	public GameObject Settings_GO;
	public GameObject MenuDrawer_GO;
	public GameObject LeaderBoard_GO;

	public GameObject Parent_Left;
	public GameObject Parent_Right;
	public GameObject Parent_TopLeft;
	public GameObject Parent_TopRight;

	private Vector3 Local_Pos;
	private Vector3 LeaderBoard_Pos;

	/// <summary>
	/// Records the last layout applied; empty means no layout has been applied yet.
	/// </summary>
	private string Prev_LanguageSelected = string.Empty;

	private void Start()
	{
		if (DataManager.instance.getLanguage() == LanguageSelectionType.Arabic)
		{
			ArabicSetting();
		}
		else
		{
			EnglishSetting();
		}
	}

	private void Awake()
	{
	}


	private void OnEnable()
	{
		DataManager.instance.ReAssignTotalCoins();
	}

	public void ArabicSetting()
	{
	}

	public void EnglishSetting()
	{
		// Swaps only when a different, non-empty layout was recorded. Setting "English" at the end
		// makes repeated calls leave the buttons alone instead of swapping them back.
		if (Prev_LanguageSelected != "English" && Prev_LanguageSelected != string.Empty)
		{
			// Caching the store position first allows a two-way swap: the store takes the settings
			// position, and settings takes the cached one.
			Local_Pos = Store_GO.transform.localPosition;
			Store_GO.transform.parent = Parent_Right.transform;
			Store_GO.transform.localPosition = Settings_GO.transform.localPosition;
			Settings_GO.transform.parent = Parent_Left.transform;
			Settings_GO.transform.localPosition = Local_Pos;

			if (LeaderBoard_GO != null)
			{
				// The leaderboard and the menu drawer are swapped the same way through
				// LeaderBoard_Pos.
				LeaderBoard_Pos = LeaderBoard_GO.transform.localPosition;
				LeaderBoard_GO.transform.parent = Parent_TopRight.transform;
				LeaderBoard_GO.transform.localPosition = MenuDrawer_GO.transform.localPosition;
				LeaderBoard_GO.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
			}

			MenuDrawer_GO.transform.parent = Parent_TopLeft.transform;
			// When LeaderBoard_GO is null, LeaderBoard_Pos keeps whatever value it last held.
			MenuDrawer_GO.transform.localPosition = LeaderBoard_Pos;
			MenuDrawer_GO.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;

			Prev_LanguageSelected = "English";
		}
	}
}
