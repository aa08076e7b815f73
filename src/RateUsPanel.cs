/*
 * On enable, gives the rate, never-rate and later buttons their click types, so Later only closes
 * the popup.
 */
using UnityEngine;

public class RateUsPanel : MonoBehaviour
{
    public GUIClickEventReceiver RateUs;
    public GUIClickEventReceiver NeveRateUs;
    public GUIClickEventReceiver Later;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        RateUs.clickType = ClickType.RateUs;
        NeveRateUs.clickType = ClickType.NeverRate;
        Later.clickType = ClickType.DisablePopup;
    }
}
