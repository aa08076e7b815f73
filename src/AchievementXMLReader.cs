/*
 * Loads the language-specific achievement XML from Resources and fills
 * AchievementManager.instance.achievements in document order, so that instance and its array must
 * already exist. Arabic picks its own asset, while English and every other language use the
 * default one. The Name, UniqueId, Description, Goal and Icon children of each Achievement element
 * become that entry's fields.
 */
using System.Xml;
using UnityEngine;

public class AchievementXMLReader
{
	public static void ReadXML()
	{
		TextAsset textAsset;
		LanguageSelectionType languagetype = DataManager.instance.getLanguage();

		switch (languagetype)
		{
			case LanguageSelectionType.English:
				textAsset = (TextAsset) Resources.Load("GD_Achievements", typeof (TextAsset));
				break;

			case LanguageSelectionType.Arabic:
				textAsset = (TextAsset) Resources.Load("GD_Achievements_Arabic", typeof (TextAsset));
				break;

			default:
				textAsset = (TextAsset) Resources.Load("GD_Achievements", typeof (TextAsset));
				break;
		}

		XmlDocument xmldoc = new XmlDocument();
		// A null resolver keeps LoadXml from fetching external DTDs or entities.
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml(textAsset.text);

		XmlNode node = xmldoc.FirstChild;

		// Matches Achievement elements at any depth in document order; the n-th match fills slot
		// n.
		XmlNodeList data = xmldoc.GetElementsByTagName("Achievement");

		for (int index = 0; index < data.Count; index++)
		{
			AchievementManager.instance.achievements[index] = new Achievement();

			XmlNode achievementNode = data[index];

			XmlNode xmlStackId = achievementNode.SelectSingleNode("StackId");

			XmlNode xmlName = achievementNode.SelectSingleNode("Name");
			// A missing child makes SelectSingleNode return null, and the InnerText read then
			// throws. Names are upper-cased; the other fields keep their original text.
			AchievementManager.instance.achievements[index].SetName(xmlName.InnerText.ToUpper());

			XmlNode xmlUniqueId = achievementNode.SelectSingleNode("UniqueId");
			AchievementManager.instance.achievements[index].SetId(xmlUniqueId.InnerText);

			XmlNode xmlDetails = achievementNode.SelectSingleNode("Description");
			AchievementManager.instance.achievements[index].SetAchievemtnDescription(xmlDetails.InnerText);

			XmlNode xmlGoal = achievementNode.SelectSingleNode("Goal");
			AchievementManager.instance.achievements[index].SetAchievementGoal(xmlGoal.InnerText);

			XmlNode xmlIcon = achievementNode.SelectSingleNode("Icon");
			AchievementManager.instance.achievements[index].SetIcon(xmlIcon.InnerText);
		}
	}
}
