using UnityEngine;

/// <summary>
/// The currency header shown over the menus: the player's coins and tokens, read back from
/// DataManager whenever the panel shows or a reward changes them.
/// </summary>
public class HUDPanel : MonoBehaviour
{
    public UILabel coinsLabel;
    public UILabel tokensLabel;

    void OnEnable()
    {
        Updatelabels();
    }

    // A reward credited while the panel shows (the mystery box's draw) shows at once.
    void Update()
    {
        Updatelabels();
    }

    public void Updatelabels()
    {
        if (coinsLabel != null)
        {
            coinsLabel.text = DataManager.instance.GetTotalCoins().ToString();
        }
        if (tokensLabel != null)
        {
            tokensLabel.text = DataManager.instance.GetReviveCount().ToString();
        }
    }
}
