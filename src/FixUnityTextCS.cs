/*
 * Localizes a Unity UI Text on enable: the language comes from the language preference (0 when
 * unset) rather than DataManager, the font from FontManager when it has one for that language, and
 * the text from Globals.GetText. Failures are logged only in debug builds.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FixUnityTextCS : MonoBehaviour
{
    public string labelId;
    internal Text label;

    // Use this for initialization
    void OnEnable()
    {
        label = gameObject.GetComponent<Text>();
        if (labelId != string.Empty)
        {
            TextFixer(labelId);
        }
    }

    public void TextFixer(string LabelID)
    {
        LabelID = LabelID.Trim();
        try
        {
            LanguageSelectionType language = (LanguageSelectionType)PlayerPrefs.GetInt("language", 0);

            if (FontManager.instance.GetFontAsset(language) != null)
            {
                label.font = FontManager.instance.GetFontAsset(language);
            }

            label.text = Globals.GetText(LabelID, true);
        }
        catch (System.Exception e)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError(LabelID + " Error: " + e);
            }
        }
    }
}
