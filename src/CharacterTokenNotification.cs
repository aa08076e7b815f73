/*
 * Fills a notification panel for the character in the static CollectedCharToken each time the
 * object is enabled. It shows one cap image, the character's name, and either an unlocked message
 * with a full bar or the number of tokens still needed with a partial bar. CollectedCharToken must
 * be set before enabling, because OnEnable reads it at once.
 */
using UnityEngine;

public class CharacterTokenNotification : MonoBehaviour
{
    public UILabel title;
    public UILabel titleDesc;

    public UIProgressBar progress;
    public UILabel progressLabel;

    public GameObject militaryCap;
    public GameObject NavyCap;
    public GameObject AirforceCap;

	/// <summary>
	/// Shared by all instances; callers set it to choose which character the panel describes.
	/// </summary>
	public static CharacterType CollectedCharToken;

    void Start()
    {

    }

    void OnEnable()
    {
        UpdateNotification();
    }

    void UpdateNotification()
    {
        SetCapImage();
		Character charData = CharacterManager.instance.GetCharacterData(CollectedCharToken);
		if (CharacterManager.instance.IsCharacterUnlocked(CollectedCharToken))
		{
			title.text = CharacterManager.GetCharacterName (CollectedCharToken);
			titleDesc.text = Globals.GetText ("char_unlocked", true);
			progress.value = 1;
			progressLabel.text = charData.ReqCharToken + "/" + charData.ReqCharToken ;
		}
		else
		{
			title.text = CharacterManager.GetCharacterName (CollectedCharToken);
            if (DataManager.instance.getLanguage() == LanguageSelectionType.Hindi)
            {
                titleDesc.bitmapFont = GameManager.instance.English_Font;
                // For Hindi the label switches to the English font and English text. The first
                // placeholder gets the tokens still missing: 10 required and 7 collected gives 3.
                titleDesc.text = string.Format(Globals.GetEnglishText("Characters_To_Unlock"), (charData.ReqCharToken - charData.CollectedTokens), CollectedCharToken.ToString());
            }
            else
			    titleDesc.text = string.Format(Globals.GetText ("Characters_To_Unlock" , true), (charData.ReqCharToken - charData.CollectedTokens), CollectedCharToken.ToString ());
			// The float casts avoid integer division, so 7 of 10 gives 0.7 rather than 0.
			progress.value = (float)charData.CollectedTokens / (float)charData.ReqCharToken;
			progressLabel.text = charData.CollectedTokens + "/" + charData.ReqCharToken;
		}
    }

    void SetCapImage()
    {
		// Every cap is hidden first, so only the one picked below stays visible. Types with no
		// case leave all three hidden.
		militaryCap.gameObject.SetActive(false);
		NavyCap.gameObject.SetActive(false);
		AirforceCap.gameObject.SetActive(false);

		switch (CollectedCharToken)
		{
			case CharacterType.ARMY:
				militaryCap.gameObject.SetActive(true);
				break;

			case CharacterType.NAVY:
				NavyCap.gameObject.SetActive(true);
				break;

			case CharacterType.AIRFORCE:
				AirforceCap.gameObject.SetActive(true);
				break;

			case CharacterType.MILITARY:
			case CharacterType.CRICKETER:
			case CharacterType.MAKKHI:
			case CharacterType.MINER:
			case CharacterType.PETROLMAN:
				AirforceCap.gameObject.SetActive(true);
				break;
		}
    }
}
