/*
 * Popup whose OK button only closes it, with a coroutine that rewrites the description as
 * m_basetext followed by the mystery box time remaining, once a second.
 */
using UnityEngine;
using System.Collections;

public class FullyUpgradePopUp : MonoBehaviour {

    public GUIClickEventReceiver Ok_btn;
    public UILabel m_desc;
    public string m_basetext;
    // Use this for initialization

    void OnEnable()
    {

        Ok_btn.clickType = ClickType.DisablePopup;



    }

    /// <summary>
    /// Each pass updates the text, waits one second, and starts a fresh copy of itself only while
    /// the component is active and enabled; it stops once the remaining time reads "0:00:00",
    /// leaving that value displayed.
    /// </summary>
    public IEnumerator ShowTimer()
    {

        m_desc.text = m_basetext + MysteryBoxTimer.TotalTimeRemaining;

        if (MysteryBoxTimer.TotalTimeRemaining != "0:00:00")
        {
            yield return new WaitForSeconds(1f);
            if (this.isActiveAndEnabled)
                StartCoroutine(ShowTimer());
        }

    }
}
