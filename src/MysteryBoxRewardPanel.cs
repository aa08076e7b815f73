/*
 * On enable, sets the close button so its click closes the mystery box reward.
 */
using UnityEngine;

public class MysteryBoxRewardPanel : MonoBehaviour
{
    public GUIClickEventReceiver m_closebtn;
	// Use this for initialization
    void OnEnable()
    {
        m_closebtn.clickType = ClickType.CloseMysteryBoxReward;
    }

}
