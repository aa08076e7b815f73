/*
 * On every enable, wires yes to ShowLeaderboard and no to DisablePopup, and fills the description
 * with a fixed login failure message.
 */
using UnityEngine;

public class ErrorPopUp : MonoBehaviour {

	public GUIClickEventReceiver Yes_btn; 
	public GUIClickEventReceiver No_btn; 
	public UILabel m_Description;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		Yes_btn.clickType=ClickType.ShowLeaderboard;
		No_btn.clickType=ClickType.DisablePopup;
        m_Description.text = "Facebook login failed";
    }
}
