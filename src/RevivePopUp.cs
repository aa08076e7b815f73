/*
 * Each time the popup is enabled, the two buttons are given the revive yes and revive no click
 * types.
 */
using UnityEngine;

public class RevivePopUp : MonoBehaviour
{
    public GUIClickEventReceiver Yes_btn;
    public GUIClickEventReceiver No_btn;

	void OnEnable()
	{
		Yes_btn.clickType = ClickType.ReviveYes;
		No_btn.clickType = ClickType.ReviveNo;
	}
	
}
