/*
 * Fills StoreData's preallocated arrays from XML text assets loaded from Resources. The real-money
 * and power-up files are picked by DataManager's language, with English as the default; the
 * clothing file is a single asset. Each reader walks every element with one tag name in document
 * order and writes them into the array by a running counter. The array must therefore be at least
 * as long as the element count, and a missing child element throws NullReferenceException.
 * ReadPowerUpXML then overwrites some entries with counts from DataManager and prices from
 * SpecialPowerUpManager, so both instances must exist before it runs.
 */
using UnityEngine;
using System.Xml;

public class StoreXMLReader
{
    public static void ReadIAPXML()
    {
        int counter = 0;
        TextAsset textAsset;

        switch (DataManager.instance.getLanguage())
        {
            case LanguageSelectionType.English:
                textAsset = (TextAsset)Resources.Load("GD_RealMoney", typeof(TextAsset));
                break;

            case LanguageSelectionType.Arabic:
                textAsset = (TextAsset)Resources.Load("GD_RealMoney_Arabic", typeof(TextAsset));
                break;

            default:
                textAsset = (TextAsset)Resources.Load("GD_RealMoney", typeof(TextAsset));
                break;
        }

        XmlDocument mXmlDocument = new XmlDocument();
        // With no resolver, the parser does not load external DTDs or entities named in the text.
        mXmlDocument.XmlResolver = null;
        mXmlDocument.LoadXml(textAsset.text);
        XmlNode rootdocNode = mXmlDocument.FirstChild;


        // GetElementsByTagName matches at any depth, in document order.
        XmlNodeList dataXNL = mXmlDocument.GetElementsByTagName("RealMoney");
        foreach (XmlNode item in dataXNL)
        {
            // The slot gets a new object. Slots past the element count keep whatever they held
            // before.
            StoreData.instance.iapData[counter] = new IAPData();
            StoreData.instance.iapData[counter].setProductName(item.SelectSingleNode("Name").InnerText);
            StoreData.instance.iapData[counter].setProductID(item.SelectSingleNode("Id").InnerText);
            StoreData.instance.iapData[counter].setProductDescription(item.SelectSingleNode("Description").InnerText);
            StoreData.instance.iapData[counter].setPrice(item.SelectSingleNode("Cost").InnerText);
            string temp = item.SelectSingleNode("Value").InnerText;
            // A Value that isn't an integer throws FormatException and stops the load partway.
            StoreData.instance.iapData[counter].setCoins(int.Parse(temp));
            // The three store product IDs are trimmed of surrounding whitespace; name, description
            // and price are kept as written.
            StoreData.instance.iapData[counter].setAppleProductID(item.SelectSingleNode("AppleId").InnerText.Trim());
            StoreData.instance.iapData[counter].setGoogleProductID(item.SelectSingleNode("AndriodId").InnerText.Trim());
            StoreData.instance.iapData[counter].setAmazonProductID(item.SelectSingleNode("AmazonId").InnerText.Trim());
            counter++;
        }
    }


    public static void ReadPowerUpXML()
    {
        int counter = 0;

        TextAsset textAsset;
        LanguageSelectionType type;

        type = DataManager.instance.getLanguage();
        switch (type)
        {
            case LanguageSelectionType.English:
                textAsset = (TextAsset)Resources.Load("GD_PowerUp_ROW", typeof(TextAsset));
                break;

            case LanguageSelectionType.Arabic:
                textAsset = (TextAsset)Resources.Load("GD_PowerUp_Arabic_ROW", typeof(TextAsset));
                break;

            default:
                textAsset = (TextAsset)Resources.Load("GD_PowerUp_ROW", typeof(TextAsset));
                break;
        }

        XmlDocument mXmlDocument = new XmlDocument();
        mXmlDocument.XmlResolver = null;
        mXmlDocument.LoadXml(textAsset.text);
        XmlNode rootdocNode = mXmlDocument.FirstChild;


        XmlNodeList dataXNL = mXmlDocument.GetElementsByTagName("Power");
        foreach (XmlNode item in dataXNL)
        {
            StoreData.instance.powerUpData[counter] = new PowerUpData();
            StoreData.instance.powerUpData[counter].setProductName(item.SelectSingleNode("Name").InnerText);
            StoreData.instance.powerUpData[counter].setProductID(item.SelectSingleNode("Id").InnerText);
            StoreData.instance.powerUpData[counter].setProductDescription(item.SelectSingleNode("Description").InnerText);
            string temp = item.SelectSingleNode("Cost").InnerText;
            StoreData.instance.powerUpData[counter].setCost(int.Parse(temp));
            string temp1 = item.SelectSingleNode("Drop").InnerText;
            // The file's decimal point is read the same on every device, whatever its locale.
            StoreData.instance.powerUpData[counter].setDrop(float.Parse(temp1, System.Globalization.CultureInfo.InvariantCulture));
            string temp2 = item.SelectSingleNode("Goal").InnerText;
            StoreData.instance.powerUpData[counter].setGoal(int.Parse(temp2));
            counter++;
        }

        // Fixed positions are used here: the first four Power elements must be head start, mega
        // head start, score booster and hover board, in that order.
        StoreData.instance.powerUpData[0].setCurrentStatus(DataManager.instance.GetHeadStartCount());
        StoreData.instance.powerUpData[1].setCurrentStatus(DataManager.instance.GetMegaHeadStartCount());
        StoreData.instance.powerUpData[2].setCurrentStatus(DataManager.instance.GetScoreBoosterCount());
        StoreData.instance.powerUpData[3].setCurrentStatus(DataManager.instance.GetHoverBoardCount());

        // The Goal values of entries 1 and 0 become the powerup distances stored in DataManager.
        DataManager.instance.SetMegaHeadStartPowerupDistance(StoreData.instance.powerUpData[1].getGoal());
        DataManager.instance.SetHeadStartPowerupDistance(StoreData.instance.powerUpData[0].getGoal());

        // The file's Cost is replaced for entries 0, 1 and 3; entry 2 keeps the cost from the XML.
        StoreData.instance.powerUpData[0].setCost(SpecialPowerUpManager.instance.specialPowerUpData.data.headStartPrice);
        StoreData.instance.powerUpData[1].setCost(SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStartPrice);
        StoreData.instance.powerUpData[3].setCost(SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoardPrice);
    }

    public static void ReadCustomizationXML()
    {
        int counter = 0;

        LanguageSelectionType type = DataManager.instance.getLanguage();
        // One asset serves every language, because only prices are read from it.
        TextAsset textAsset = (TextAsset)Resources.Load("GD_Customization_Full", typeof(TextAsset));

        XmlDocument mXmlDocument = new XmlDocument();
        mXmlDocument.XmlResolver = null;
        mXmlDocument.LoadXml(textAsset.text);
        XmlNode rootdocNode = mXmlDocument.FirstChild;


        XmlNodeList dataXNL = mXmlDocument.GetElementsByTagName("Cloths");
        foreach (XmlNode item in dataXNL)
        {
            StoreData.instance.customizationData[counter] = new CustomizationData();
            string temp = item.SelectSingleNode("ClothCost").InnerText;
            // Only ClothCost is read. Its position is what the price methods index with ID - 1, so
            // the first Cloths element is item ID 1.
            StoreData.instance.customizationData[counter].setPrice(int.Parse(temp));
            counter++;
        }
    }
}
