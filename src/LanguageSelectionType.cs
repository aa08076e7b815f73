/// <summary>
/// Languages the texts and fonts can be shown in. Stored in PlayerPrefs "language" as this value (0 is English, the default).
/// </summary>
public enum LanguageSelectionType
{
	English,
	French,
	Italian,
	German,
	Spanish,
	Hindi,
	Tamil,
	Telugu,
	Arabic
}
