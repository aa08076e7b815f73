/*
 * Loads the free coins reward table at start and draws a random reward from it by weight. Awake
 * sets the static instance. Start reads the JSON text through PluginsManager into a new
 * FreeCoinsMenuData and logs each entry. GetNextReward leaves out CAP rewards once every character
 * is unlocked, and when it draws a CAP reward it stores the next character token in CurrentCap.
 */
using UnityEngine;
using RGPlugins;

public class FreeCoinsMenuManager : MonoBehaviour {

    public static FreeCoinsMenuManager instance;
    [HideInInspector]
    public FreeCoinsMenuData FreeCoinsData;
    [HideInInspector]
    public FreeCoinsMenuReward CurrentReward;
    [HideInInspector]
    public CharacterType CurrentCap = CharacterType.NONE;



    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        CurrentReward = null;
        ReadData ();
    }

    void ReadData()
    {
        string data = PluginsManager.GetFileData ("FreeCoinsMenuData.txt");
        Debug.LogWarning ("FreeCoinsMenuData JSON :" + data);
        FreeCoinsData = new FreeCoinsMenuData ();
        // Without file data the list stays empty, and GetNextReward then returns null.
        if (data != null) {
            JsonUtility.FromJsonOverwrite (data, FreeCoinsData);
        }
        Debug.LogWarning("------------ FREE COINS MENU DATA --------------------");
        foreach (FreeCoinsMenuReward reward in FreeCoinsData.FreeCoinsMenuDataList)
        {
            Debug.LogWarning("Reward Type : " + reward.Reward);
            Debug.LogWarning("Quantity : " + reward.Quantity);
            Debug.LogWarning("Weightage : " + reward.weightage);
        }
       
    }

    /// <summary>
    /// For example, weights of 50, 30 and 20, with CAP third and all characters unlocked, give a
    /// totalWeight of 80. A draw of 60 passes the first entry (running sum 50) and stops at the
    /// second (80 &gt; 60).
    /// </summary>
    public FreeCoinsMenuReward GetNextReward()
    {
        // Cleared on every call so that a non-CAP result does not keep a character from an earlier
        // draw.
        CurrentCap = CharacterType.NONE;
        int weight = 0;
        int totalWeight = 0;
        for (int i = 0; i < FreeCoinsData.FreeCoinsMenuDataList.Count; i++)
        {
            if (FreeCoinsData.FreeCoinsMenuDataList[i].Reward != PowerUpDataManager.eRewardType.CAP || !CharacterManager.instance.IsAllCharacterUnlocked())
            {
                totalWeight = totalWeight + FreeCoinsData.FreeCoinsMenuDataList[i].weightage;
            }
        }

        // Integer Random.Range excludes its upper bound, so the draw is 0 to totalWeight − 1 and
        // each eligible entry wins with probability weightage / totalWeight.
        int draw = Random.Range (0, totalWeight);
        for (int i = 0; i < FreeCoinsData.FreeCoinsMenuDataList.Count; i++)
        {
            // Uses the same eligibility test as the first loop, so the running sum covers exactly
            // the entries that made up totalWeight.
            if (FreeCoinsData.FreeCoinsMenuDataList[i].Reward != PowerUpDataManager.eRewardType.CAP || !CharacterManager.instance.IsAllCharacterUnlocked())
            {
                weight = weight + FreeCoinsData.FreeCoinsMenuDataList[i].weightage;
                if (weight > draw)
                {
                    if (FreeCoinsData.FreeCoinsMenuDataList[i].Reward == PowerUpDataManager.eRewardType.CAP)
                    {
                        CurrentCap = CharacterManager.instance.GetNextCharacterToken();
                    }
                    return FreeCoinsData.FreeCoinsMenuDataList[i];
                }
            }
        }
        // Reached when the eligible weights sum to zero; the first entry is returned whatever its
        // type, or null when there is no entry.
        return FreeCoinsData.FreeCoinsMenuDataList.Count > 0 ? FreeCoinsData.FreeCoinsMenuDataList[0] : null;
    }
}
