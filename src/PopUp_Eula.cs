using UnityEngine;

/// <summary>
/// Class to  show popup eula!
/// </summary>
public class PopUp_Eula : MonoBehaviour 
{

    /// <summary>
    /// The ok_button.
    /// </summary>
    public GUIClickEventReceiver Ok_btn;
   /// <summary>
    /// The zapr button.
    /// </summary>
    public GUIClickEventReceiver zapr_btn;

	/// <summary>
	/// Every button in these arrays gets its hyperlink click type in OnEnable.
	/// </summary>
	public GUIClickEventReceiver[] privacyButtons; 

	public GUIClickEventReceiver[] termsButtons; 

    /// <summary>
    /// The window info.
    /// </summary>
    public UILabel Info;
    /// <summary>
    /// The window header.
    /// </summary>
    public UILabel Header;
    /// <summary>
    /// The Eula Holder.
    /// </summary>
    public GameObject eulaHolder;
    /// <summary>
    /// The privacy holder.
    /// </summary>
    public GameObject privacyHolder;
    /// <summary>
    /// The terms holder.
    /// </summary>
    public GameObject termsHolder;
    /// <summary>
    /// The instance.
    /// </summary>
    public static PopUp_Eula instance = null;

    /// <summary>
    /// The scroller.
    /// </summary>
    public UIScrollView[] Eula_scroller;


    void Awake()
    {
        // The static instance is the last one to wake; LegalAgreementManager reaches the popup
        // through it.
        instance = this;
    }

    void OnEnable()
    {
        Ok_btn.clickType = ClickType.OnClick_EulaOkBtn;
		for (int i = 0; i < privacyButtons.Length; i++)
			privacyButtons [i].clickType = ClickType.OnClick_PrivacyHyperlink;
		for (int i = 0; i < termsButtons.Length; i++)
			termsButtons [i].clickType = ClickType.OnClick_TermsHyperlink;
    }


    /// <summary>
    /// The pop up box call.
    /// </summary>
    /// <param name="header"></param>
    /// <param name="info"></param>
    internal void PopUp_Call(string header, string info)
    {

        // Scroll positions reset before the popup is shown, so each document opens at the top.
        for (int i = 0; i < Eula_scroller.Length; i++)
            Eula_scroller[i].ResetPosition();
        gameObject.SetActive(true);

        // Only the header is localized and set; the caller's body text is not given to Info.
        Header.text = Globals.GetText(header, true);
    }

    /// <summary>
    /// The pop up ok button.
    /// </summary>
    internal void PopUp_OkBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Enabling the privacy button.
    /// </summary>
    public void EnableDisablePrivacybtn(bool enable = false)
    {
    }

	private void OpenZaprUrl()
	{
		Application.OpenURL ("http://www.zapr.in/privacy/.");
	}

	/// <summary>
	/// Hiding every holder here is what lets LegalAgreementManager switch documents with an off/on
	/// cycle.
	/// </summary>
	void OnDisable()
	{
		eulaHolder.SetActive (false);
		privacyHolder.SetActive (false);
		termsHolder.SetActive (false);		
	}

}
