/*
 * Shows a runtime request for storage permission on Android. EnablePopup seeds two PlayerPrefs
 * flags and asks a native helper whether write-storage permission is granted. If it is not, the
 * first child panel is shown with an OK button wired to AskPermission, which hides the panel and
 * hands off to MarshMallowManager. Other handlers open the app settings, quit the app or hide the
 * whole hierarchy.
 */
using UnityEngine;
using RGPlugins.Utilities;

public class MarshmallowPopUp : MonoBehaviour
{

    public UILabel Popup_Desc;
    public UIButton Yes_btn;
    public UILabel Yesbtn_label;
    public GameObject m_bg;
    // Use this for initialization
    void Start()
    {
        m_bg.SetActive(false);
    }

    /// <summary>
    /// Calls a static Java method through the native bridge, passing the Android context and the
    /// permission name, and returns its boolean.
    /// </summary>
    public bool isPermissionGranted(string permission)
    {
        RGPluginsLogs.Log("### isPermissionGranted");

        bool permissionStatus = AndroidNativeManager.CallStatic<bool>("com.welvinorgames.plugins.utilities.PermissionPatch", "isPermissionGranted", AndroidNativeManager.GetContextForAndroid(), permission);
        RGPluginsLogs.Log("### isPermissionGranted" + permissionStatus);
        return permissionStatus;
    }

    public void EnablePopup()
    {
        m_bg.SetActive(true);
        // The keys are created with 0 only when they are missing, so values already stored are
        // kept.
        if (!PlayerPrefs.HasKey("LocationGranted"))
        {
            PlayerPrefs.SetInt("LocationGranted", 0);
        }
        if (!PlayerPrefs.HasKey("ExternalGranted"))
        {
            PlayerPrefs.SetInt("ExternalGranted", 0);
        }

        if (!isPermissionGranted(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE))
        {
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            // EventDelegate.Set replaces any earlier onClick handlers, so calling EnablePopup
            // again does not stack callbacks.
            EventDelegate.Set(Yes_btn.onClick, new EventDelegate.Callback(AskPermission));
            Yesbtn_label.text = "Ok";
            Popup_Desc.text = "To play Little Krishna we need to access the following - \n" + "STORAGE: For saving game data & progression.";
        }
    }

    public void GoToAppSettings()
    {
        // Sets the shared flag before the system settings page opens.
        MarshMallowManager.hasUserGoneToSettings = true;
        AndroidPermissionUtil.OpenAppSettings();
    }

    public void AskPermission()
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        MarshMallowManager.Instance.AskMarshmallowPermission();
    }

    public void OnNobtnClick()
    {
        Application.Quit();
    }

    public void HidePopUp()
    {
        InfiniteRunnerStarterPackUtility.ActiveRecursively(transform, false);
    }
}
