/*
 * On every enable, sets the yes button's click type to badgeShare and the no button's to
 * DisablePopup.
 */
using UnityEngine;

public class ErrorBadgeSharePopUp : MonoBehaviour
{

	public GUIClickEventReceiver Yes_btn; 
	public GUIClickEventReceiver No_btn; 

	// Use this for initialization
	void Start ()
    {
	
	}
	
	void OnEnable()
	{
		Yes_btn.clickType=ClickType.badgeShare;
		No_btn.clickType=ClickType.DisablePopup;
	}
}
