using UnityEngine;
using System.Collections;

/// <summary>
/// The main menu screen. A few seconds after it shows, the starter-pack offer appears unless the
/// pack is already bought.
/// </summary>
public class MainMenuPanel : MonoBehaviour
{
    public static MainMenuPanel instance;

    public GameObject starterPackOffer;
    public float starterPackDelay = 3f;
    public HUDPanel hudPanel;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        instance = this;
        if (hudPanel != null)
        {
            hudPanel.Updatelabels();
        }
        HideStarterPack();
        if (!DataManager.instance.StarterPackPurchased)
        {
            StartCoroutine("DisplayStarterPack");
        }
    }

    IEnumerator DisplayStarterPack()
    {
        yield return new WaitForSeconds(starterPackDelay);
        if (!DataManager.instance.StarterPackPurchased && starterPackOffer != null)
        {
            starterPackOffer.SetActive(true);
        }
    }

    public void HideStarterPack()
    {
        if (starterPackOffer != null)
        {
            starterPackOffer.SetActive(false);
        }
    }
}
