using UnityEngine;

/// <summary>
/// The in-run power-up buttons on the right of the HUD: shield, magnet, speed boost and coin
/// doubler. A button shows only while the player holds one of that power-up, with the count beside
/// it; using one (or a power-up timer starting) hides them all.
/// </summary>
public class InGameRightPanel : MonoBehaviour
{
    public static InGameRightPanel instance;

    public GUIClickEventReceiver shieldButton;
    public GUIClickEventReceiver magnetButton;
    public GUIClickEventReceiver speedBoostButton;
    public GUIClickEventReceiver coinDoublerButton;

    public UILabel shieldCount;
    public UILabel magnetCount;
    public UILabel speedBoostCount;
    public UILabel coinDoublerCount;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        instance = this;
        if (shieldButton != null) shieldButton.clickType = ClickType.OnClickShield;
        if (magnetButton != null) magnetButton.clickType = ClickType.OnClickMagnet;
        if (speedBoostButton != null) speedBoostButton.clickType = ClickType.OnClickSpeedBoost;
        if (coinDoublerButton != null) coinDoublerButton.clickType = ClickType.OnClickDoubleCoin;
        enablePowerUps();
    }

    /// <summary>Shows the button of each power-up the player holds, with its count.</summary>
    public void enablePowerUps()
    {
        SetButton(shieldButton, shieldCount, DataManager.instance.GetShieldCount());
        SetButton(magnetButton, magnetCount, DataManager.instance.GetMagnetCount());
        SetButton(speedBoostButton, speedBoostCount, DataManager.instance.GetSpeedBoostCount());
        SetButton(coinDoublerButton, coinDoublerCount, DataManager.instance.GetCoinDoublerCount());
    }

    private void SetButton(GUIClickEventReceiver button, UILabel label, int count)
    {
        if (button == null)
        {
            return;
        }
        button.gameObject.SetActive(count > 0);
        if (label != null)
        {
            label.text = count.ToString();
        }
    }

    public void DisableAll()
    {
        if (shieldButton != null) shieldButton.gameObject.SetActive(false);
        if (magnetButton != null) magnetButton.gameObject.SetActive(false);
        if (speedBoostButton != null) speedBoostButton.gameObject.SetActive(false);
        if (coinDoublerButton != null) coinDoublerButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes the hoverboard button away (the store is open, or a boss fight starts): a hoverboard can
    /// then no longer be started from the HUD.
    /// </summary>
    public void ForceDisableHoverBoard()
    {
        if (GUIManager.instance != null)
        {
            GUIManager.instance.activateObject(GUIManager.instance.inGameRightPanel_Hoverboard, false);
        }
    }
}
