using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a random localized tip every three seconds in the font chosen for the saved language.
/// </summary>
public class LoadingBar : MonoBehaviour
{
    /// <summary>
    /// The label.
    /// </summary>
    private UILabel label;


    /// <summary>
    /// The english font.
    /// </summary>
    public UIFont EnglishFont;

    /// <summary>
    /// The hindi font.
    /// </summary>
    public UIFont HindiFont;

    /// <summary>
    /// The arabic font.
    /// </summary>
    public UIFont ArabicFont;

    /// <summary>
    /// The m_ loading tips.
    /// </summary>
    public List<string> m_LoadingTips = new List<string>()
    {
        "loading_tip_0",
        "loading_tip_1",
        "loading_tip_2",
        "loading_tip_3",
        "loading_tip_4",
        "loading_tip_5",
        "loading_tip_6",
        "loading_tip_7",
        "loading_tip_8",
        "loading_tip_9"
    };

    /// <summary>
    /// The current index.
    /// </summary>
    private int index;

    /// <summary>
    /// The last tips index.
    /// </summary>

    private int LastTipsIndex = -1;

    /// <summary>
    /// Starts the tips each time this instance is enabled.
    /// </summary>
    void OnEnable()
    {
        // This needs a UILabel on the same GameObject; without one, Loading fails when it sets the
        // font.
        label = GetComponent<UILabel>();
        StartCoroutine("Loading");
    }

    /// <summary>
    /// Loadings this instance.
    /// </summary>
    IEnumerator Loading()
    {
        // The saved language index defaults to 0 when no value is stored, and that index is cast
        // straight to the enum.
        LanguageSelectionType currLanguage = (LanguageSelectionType)PlayerPrefs.GetInt("language", 0);
        // The font is picked again on every cycle, so a language change shows up by the next tip.
        label.bitmapFont = GetFontAsset(currLanguage);

        // A new Random is made each cycle. Two created close together can be seeded alike and give
        // the same tip.
        // Any index from 0 to Count-1 can come up, including the one just shown. An empty list
        // makes the next line throw.
        index = new System.Random().Next(m_LoadingTips.Count);
        label.text = Globals.GetText(m_LoadingTips[index], true);
        // Each tip stays on screen for 3 seconds; with 10 tips, that is 30 seconds before the same
        // count of tips has passed.
        yield return new WaitForSeconds(3.0f);
        // The coroutine starts itself again by name rather than looping. StopCoroutine("Loading")
        // in OnDisable can halt it only because it is started by its string name.
        StartCoroutine("Loading");
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine("Loading");
    }
    /// <summary>
    /// Gets the font asset.
    /// </summary>
    /// <returns>The font asset.</returns>
    /// <param name="type">Type.</param>
    public UIFont GetFontAsset(LanguageSelectionType type)
    {
        // Languages fall into three font groups; any value not listed, including an out-of-range
        // saved index, falls back to the English font.
        switch (type)
        {
            case LanguageSelectionType.English:
            case LanguageSelectionType.French:
            case LanguageSelectionType.Italian:
            case LanguageSelectionType.German:
            case LanguageSelectionType.Spanish:
                return EnglishFont;
            case LanguageSelectionType.Hindi:
                return HindiFont;
            case LanguageSelectionType.Arabic:
            case LanguageSelectionType.Tamil:
            case LanguageSelectionType.Telugu:
                return ArabicFont;
            default:
                return EnglishFont;
        }
    }
}
