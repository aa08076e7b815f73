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
