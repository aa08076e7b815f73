/*
 * Scene component that publishes itself as a static instance in Awake, so the last one awakened
 * wins, and maps a language to a font from its FontConfig asset. European languages and unknown
 * values get the English font, Hindi gets its own, and Arabic, Tamil and Telugu share the Arabic
 * font.
 */
using UnityEngine;

public class FontManager : MonoBehaviour
{
    public static FontManager instance;

    public FontConfig config;

    public void Awake()
    {
        instance = this;
    }

    public Font GetFontAsset(LanguageSelectionType type)
    {
        Font font = null;

        switch (type)
        {
            case LanguageSelectionType.English:
            case LanguageSelectionType.French:
            case LanguageSelectionType.Italian:
            case LanguageSelectionType.German:
            case LanguageSelectionType.Spanish:
                font = config.data.EnglishFont;
                break;
            case LanguageSelectionType.Hindi:
                font = config.data.HindiFont;
                break;
            case LanguageSelectionType.Arabic:
            case LanguageSelectionType.Tamil:
            case LanguageSelectionType.Telugu:
                font = config.data.ArabicFont;
                break;
            default:
                font = config.data.EnglishFont;
                break;
        }
        return font;
    }
}
