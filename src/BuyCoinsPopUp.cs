/*
 * On every enable, sets the yes button's click type to PopUpToStoreNaans and the no button's to
 * DisablePopup.
 */
using UnityEngine;

public class BuyCoinsPopUp : MonoBehaviour {

	public GUIClickEventReceiver Yes_btn; 
	public GUIClickEventReceiver No_btn; 

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		Yes_btn.clickType=ClickType.PopUpToStoreNaans;
		No_btn.clickType=ClickType.DisablePopup;
	}
}
