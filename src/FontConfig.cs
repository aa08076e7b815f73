/*
 * Asset created from the Config menu that holds the three fonts FontManager returns per language.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FontConfig", menuName = "Config/FontConfig", order = 0)]
public class FontConfig : ScriptableObject
{
    public FontData data;
}

[System.Serializable]
public class FontData
{
    public Font EnglishFont;
    public Font HindiFont;
    public Font ArabicFont;

}
