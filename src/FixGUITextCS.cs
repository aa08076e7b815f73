/*
 * Sets an NGUI label from text entered in the inspector for the current language each time the
 * object is enabled, with no lookup table. Hindi text goes through Globals.GetHindiText and Arabic
 * through ArabicFixer with both option flags off; the other listed languages are shown as entered,
 * and an unlisted language leaves the label unchanged.
 */
using UnityEngine;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour {
	public string Arabic_text;
	public string English_Text, French_Text, Italian_Text, German_Text, Spanish_Text;
    public string Hindi_Text;  
    public string Tamil_Text;   
    public string Telugu_Text;   
	void OnEnable()
	{

        LanguageSelectionType language = DataManager.instance.getLanguage();

        if (language == LanguageSelectionType.English)
            gameObject.GetComponent<UILabel>().text = English_Text;

        else if (language == LanguageSelectionType.French)
            gameObject.GetComponent<UILabel>().text = French_Text;

        else if (language == LanguageSelectionType.Italian)
            gameObject.GetComponent<UILabel>().text = Italian_Text;

        else if (language == LanguageSelectionType.German)
            gameObject.GetComponent<UILabel>().text = German_Text;

        else if (language == LanguageSelectionType.Spanish)
            gameObject.GetComponent<UILabel>().text = Spanish_Text;

        else if (language == LanguageSelectionType.Hindi)
            gameObject.GetComponent<UILabel>().text = Globals.GetHindiText(Hindi_Text);

        else if (language == LanguageSelectionType.Tamil)
            gameObject.GetComponent<UILabel>().text = Tamil_Text;

        else if (language == LanguageSelectionType.Telugu)
            gameObject.GetComponent<UILabel>().text = Telugu_Text;

        else if (language == LanguageSelectionType.Arabic)
            gameObject.GetComponent<UILabel>().text = Arabic_txt(Arabic_text);
    }

        /// <summary>
        /// Static, so it needs no instance, and it shapes the text whatever the current language
        /// is.
        /// </summary>
        public static string Arabic_txt(string originalText)
        {
            return ArabicFixer.Fix(originalText,false, false);
        }

}
