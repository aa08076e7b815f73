/*
 * On every enable, sets the yes store button to BuyMegaHeadStart and the no button to
 * DisablePopup.
 */
using UnityEngine;

public class BuyIAPPopUp : MonoBehaviour {

	public GUIClickEventReceiver No_btn; 
	public StoreEventListener Yes_btn; 

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		Yes_btn.clickType=StoreEventType.BuyMegaHeadStart;
		No_btn.clickType=ClickType.DisablePopup;
	}
}
