using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the characters of the "Me" panel: their definitions, shipped in Resources/CharacterData,
/// and the player's progress (unlocked variants, collected tokens, worn variant, selected
/// character), kept in PlayerPrefs.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	public static CharacterManager instance;

	private const string DATA_FILE = "CharacterData";
	private const string SELECTED_KEY = "SelectedCharacterType";

	[Serializable]
	private class CharacterList
	{
		public List<Character> characters = new List<Character>();
	}

	private List<Character> characters = new List<Character>();
	private CharacterType currentSelChar;

	void Awake()
	{
		instance = this;
		LoadCharacters();
	}

	private void LoadCharacters()
	{
		TextAsset textAsset = (TextAsset)Resources.Load(DATA_FILE, typeof(TextAsset));
		CharacterList list = JsonUtility.FromJson<CharacterList>(textAsset.text);
		characters = list.characters;

		foreach (Character character in characters)
		{
			// A character bought without any price is owned from the start.
			character.bIsUnlocked = character.unlockBy == UnlockingMethod.NONE || PlayerPrefs.GetInt(UnlockKey(character.type, 0), 0) == 1;
			character.CollectedTokens = PlayerPrefs.GetInt(TokensKey(character.type), 0);
			character.CurrentActive = PlayerPrefs.GetInt(ActiveKey(character.type), 0);
			for (int i = 0; i < character.subCharacter.Length; i++)
			{
				SubCharacter sub = character.subCharacter[i];
				sub.bIsUnlocked = sub.unlockBy == UnlockingMethod.NONE || PlayerPrefs.GetInt(UnlockKey(character.type, i + 1), 0) == 1;
			}
		}

		currentSelChar = (CharacterType)PlayerPrefs.GetInt(SELECTED_KEY, (int)characters[0].type);
	}

	private static string UnlockKey(CharacterType type, int subType)
	{
		return "Character_" + type + "_" + subType + "_Unlocked";
	}

	private static string TokensKey(CharacterType type)
	{
		return "Character_" + type + "_Tokens";
	}

	private static string ActiveKey(CharacterType type)
	{
		return "Character_" + type + "_Active";
	}

	/// <summary>
	/// The character the player runs with; setting it saves it.
	/// </summary>
	public CharacterType CurrentSelChar
	{
		get { return currentSelChar; }
		set
		{
			currentSelChar = value;
			PlayerPrefs.SetInt(SELECTED_KEY, (int)value);
			PlayerPrefs.Save();
		}
	}

	public Character GetCharacterData(CharacterType type)
	{
		return characters.Find(x => x.type == type);
	}

	public static string GetCharacterName(CharacterType type)
	{
		return Globals.GetText(instance.GetCharacterData(type).displayName);
	}

	public static string GetCharacterNameInEnglish(CharacterType type)
	{
		return Globals.GetEnglishText(instance.GetCharacterData(type).displayName);
	}

	/// <summary>
	/// True when the base character (subType 0) or the given variant is owned.
	/// </summary>
	public bool IsCharacterUnlocked(CharacterType type, int subType = 0)
	{
		Character character = GetCharacterData(type);
		if (subType == 0)
		{
			return character.bIsUnlocked;
		}
		return character.subCharacter[subType - 1].bIsUnlocked;
	}

	public void SetCharacterUnlocked(CharacterType type, int subType)
	{
		Character character = GetCharacterData(type);
		if (subType == 0)
		{
			character.bIsUnlocked = true;
		}
		else
		{
			character.subCharacter[subType - 1].bIsUnlocked = true;
		}
		PlayerPrefs.SetInt(UnlockKey(type, subType), 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Coins or tokens (as the variant's unlock method says) that unlock the variant.
	/// </summary>
	public int GetCharacterUnlockAmount(CharacterType type, int subType)
	{
		Character character = GetCharacterData(type);
		if (subType == 0)
		{
			return character.unlockAmount;
		}
		return character.subCharacter[subType - 1].unlockAmount;
	}

	public string GetProductId(CharacterType type, int subType)
	{
		Character character = GetCharacterData(type);
		if (subType == 0)
		{
			return character.productId;
		}
		return character.subCharacter[subType - 1].productId;
	}

	/// <summary>
	/// Unlocks the character variant sold under productId (a purchase or the subscription), once
	/// it has been paid. Returns false when no character is sold under that id.
	/// </summary>
	public bool OnProductPurchased(string productId)
	{
		foreach (Character character in characters)
		{
			if (IsBoughtWithMoney(character.unlockBy) && character.productId == productId)
			{
				SetCharacterUnlocked(character.type, 0);
				return true;
			}
			for (int i = 0; i < character.subCharacter.Length; i++)
			{
				if (IsBoughtWithMoney(character.subCharacter[i].unlockBy) && character.subCharacter[i].productId == productId)
				{
					SetCharacterUnlocked(character.type, i + 1);
					return true;
				}
			}
		}
		return false;
	}

	private static bool IsBoughtWithMoney(UnlockingMethod method)
	{
		return method == UnlockingMethod.IAP || method == UnlockingMethod.Subscription;
	}

	/// <summary>
	/// Power-up linked to the variant the character wears.
	/// </summary>
	public PowerUpTypes GetLinkedPowerup(CharacterType type)
	{
		Character character = GetCharacterData(type);
		if (character.CurrentActive > 0)
		{
			return character.subCharacter[character.CurrentActive - 1].LinkedPowerup;
		}
		return character.LinkedPowerup;
	}

	/// <summary>
	/// Spawn frequency of the linked power-up of the variant the character wears.
	/// </summary>
	public float GetPowerupFrequency(CharacterType type)
	{
		Character character = GetCharacterData(type);
		if (character.CurrentActive > 0)
		{
			return character.subCharacter[character.CurrentActive - 1].powerupFrequency;
		}
		return character.powerupFrequency;
	}

	/// <summary>
	/// Saves the variant the character wears.
	/// </summary>
	public void WriteCutomizationData(CharacterType type)
	{
		Character character = GetCharacterData(type);
		PlayerPrefs.SetInt(ActiveKey(type), character.CurrentActive);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The first character, in panel order, that tokens can still unlock; NONE when there is none
	/// left.
	/// </summary>
	public CharacterType GetNextCharacterToken()
	{
		foreach (Character character in characters)
		{
			if (character.ReqCharToken > 0 && !character.comingSoon && !character.bIsUnlocked)
			{
				return character.type;
			}
		}
		return CharacterType.NONE;
	}

	/// <summary>
	/// True when no character is left that tokens could unlock, so a token has no use.
	/// </summary>
	public bool IsAllCharacterUnlocked()
	{
		return GetNextCharacterToken() == CharacterType.NONE;
	}

	/// <summary>
	/// Adds collected tokens to the character; reaching its required count unlocks it. The
	/// character becomes the one the token notification shows.
	/// </summary>
	public void SetCharCollectedTokens(CharacterType type, int count)
	{
		if (type == CharacterType.NONE)
		{
			return;
		}
		Character character = GetCharacterData(type);
		character.CollectedTokens += count;
		PlayerPrefs.SetInt(TokensKey(type), character.CollectedTokens);
		CharacterTokenNotification.CollectedCharToken = type;
		if (character.ReqCharToken > 0 && character.CollectedTokens >= character.ReqCharToken && !character.bIsUnlocked)
		{
			SetCharacterUnlocked(type, 0);
		}
		PlayerPrefs.Save();
	}
}
