using System;
using System.Collections.Generic;
using UnityEngine;
using ArabicSupport;
using Newtonsoft.Json;

/// <summary>
/// The game's texts by key, in the stored language. The table is Resources/Texts: for each key,
/// its text by language name (English for every key; Hindi and Arabic where the game shows
/// them). A text missing in the stored language falls back to English, then to the key itself.
/// </summary>
public static class Globals
{
	private const string TEXT_TABLE = "Texts";

	private static Dictionary<string, Dictionary<string, string>> texts;

	private static Dictionary<string, Dictionary<string, string>> Texts
	{
		get
		{
			if (texts == null)
			{
				TextAsset asset = Resources.Load(TEXT_TABLE, typeof(TextAsset)) as TextAsset;
				if (asset == null)
				{
					Debug.LogError("Globals: text table Resources/" + TEXT_TABLE + " is missing");
					texts = new Dictionary<string, Dictionary<string, string>>();
				}
				else
				{
					texts = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text);
				}
			}
			return texts;
		}
	}

	/// <summary>
	/// The stored language: DataManager's setting, or PlayerPrefs "language" before DataManager
	/// has woken.
	/// </summary>
	private static LanguageSelectionType CurrentLanguage
	{
		get
		{
			if (DataManager.instance != null)
			{
				return DataManager.instance.getLanguage();
			}
			return (LanguageSelectionType)PlayerPrefs.GetInt("language", (int)LanguageSelectionType.English);
		}
	}

	/// <summary>The text of key in the stored language.</summary>
	public static string GetText(string key)
	{
		return GetText(key, false);
	}

	/// <summary>
	/// The text of key in the stored language. With fixForDisplay, Arabic text is put in the
	/// order a label draws it (ArabicFixer).
	/// </summary>
	public static string GetText(string key, bool fixForDisplay)
	{
		LanguageSelectionType language = CurrentLanguage;
		string text = Lookup(key, language);
		if (text == null && language != LanguageSelectionType.English)
		{
			text = Lookup(key, LanguageSelectionType.English);
		}
		if (text == null)
		{
			return key;
		}
		if (fixForDisplay && language == LanguageSelectionType.Arabic)
		{
			text = ArabicFixer.Fix(text);
		}
		return text;
	}

	/// <summary>The English text of key, whatever the stored language.</summary>
	public static string GetEnglishText(string key)
	{
		string text = Lookup(key, LanguageSelectionType.English);
		return text ?? key;
	}

	/// <summary>
	/// The Hindi text of key. A string that is no key is taken as Hindi text already and comes
	/// back as it is.
	/// </summary>
	public static string GetHindiText(string key)
	{
		string text = Lookup(key, LanguageSelectionType.Hindi);
		return text ?? key;
	}

	private static string Lookup(string key, LanguageSelectionType language)
	{
		if (key == null)
		{
			return null;
		}
		Dictionary<string, string> row;
		if (!Texts.TryGetValue(key.Trim(), out row) || row == null)
		{
			return null;
		}
		string text;
		if (row.TryGetValue(language.ToString(), out text) && !string.IsNullOrEmpty(text))
		{
			return text;
		}
		return null;
	}
}
