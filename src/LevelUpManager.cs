using UnityEngine;

/// <summary>
/// Level rules: the stars a level-up costs and the bonus coins it pays, for the player's current
/// progression level. Each completed mission gives a star, so a level-up costs one star for each of
/// the level's missions. Bonus entry i is for level i (zero-based); levels past the table's end use
/// the last entry plus a step for each level beyond it.
/// </summary>
public class LevelUpManager : MonoBehaviour
{
    public static LevelUpManager instance;

    public int[] bonusCoinsPerLevel = { 500, 750, 1000, 1250, 1500, 2000, 2500, 3000, 4000, 5000 };
    public int bonusCoinsStepAfterTable = 500;

    void Awake()
    {
        instance = this;
    }

    public int GetNumberOfStarsRequiredforCurrenLevel()
    {
        return MissionManager.instance.missionsPerLevel;
    }

    public int GetBonusCoinsForCurrentLevel()
    {
        int[] table = bonusCoinsPerLevel;
        int level = Mathf.Max(0, DataManager.instance.GetProgressionLevel());
        if (table == null || table.Length == 0)
        {
            return 0;
        }
        if (level < table.Length)
        {
            return table[level];
        }
        return table[table.Length - 1] + bonusCoinsStepAfterTable * (level - table.Length + 1);
    }
}
