/*
 * Gates entry to the next scene on Android's storage permission. Start waits half a second, then
 * shows the popup only on API level 23 or higher without the permission, and otherwise loads
 * NextScene at once. Requests go through AskMarshmallowPermission. OnPermissionStatus loads the
 * scene on a grant or points the popup at app settings after a permanent denial, and
 * OnApplicationPause asks again when the app returns from settings.
 */
using UnityEngine;
using System.Collections;
using RGPlugins.Utilities;

public class MarshMallowManager : MBSingleton<MarshMallowManager>
{
    public static bool ExternalGranted = false;

    public static bool LocationGranted = false;

    public static bool AppSettingPopup = false;

    public MarshmallowPopUp m_marshmallowpopup;

    public static bool hasUserGoneToSettings = false;

    public string NextScene = "Splash";

    public string GameName = "Little Krishna";

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        m_marshmallowpopup.EnablePopup();

        // Example: on API 22 the check short-circuits and NextScene loads without querying the
        // permission. On API 23 without the permission, the popup stays up and waits for
        // AskMarshmallowPermission.
        if (DeviceInfoManager.GetDeviceAPILevel() >= 23 && !m_marshmallowpopup.isPermissionGranted(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE))
        {
            m_marshmallowpopup.gameObject.SetActive(true);
        }
        else
        {
            m_marshmallowpopup.gameObject.SetActive(false);
            Application.LoadLevel(NextScene);
        }
        // Application.LoadLevel switches scenes after the current frame, so this call still runs
        // before the change and the object, with its handlers, carries over.
        DontDestroyOnLoad(this.gameObject);
    }

    void OnEnable()
    {
        Debug.Log("OnEnable");
    }

    void OnDisable()
    {
        Debug.Log("OnDisable");
    }


    public void AskMarshmallowPermission()
    {
        Debug.Log("### Debug MarshmallowPermission");
        // Removed first, so asking more than once still runs the handler once a result.
        AndroidPermissionUtil.OnPermissionRequestCallback -= OnPermissionStatus;
        AndroidPermissionUtil.OnPermissionRequestCallback += OnPermissionStatus;
        AndroidPermissionUtil.RequestPermissionForAndroid(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE, "Enable Storage permission to allow the app to read the game data from storage in order to save game progress. Without access to the device's storage game can not be played", "Next", "", "");

    }

    private void OnPermissionStatus(PermissionData permissionData)
    {
        Debug.Log("OnPermissionStatus " + permissionData);
        RGPluginsLogs.Log("CbPermissionStatus->>Called, data: " + permissionData);
        // ExternalGranted is static and set only here, so a fresh launch starts it false even when
        // the saved flag from an earlier session is 1. The check below reads the saved flag
        // instead.
        if (AndroidPermissionUtil.IsPermissionGranted(permissionData.name))
        {

            if (permissionData.Permission == AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE)
            {
                PlayerPrefs.SetInt("ExternalGranted", 1);
                ExternalGranted = true;
                RGPluginsLogs.Log("CbPermissionStatus->>InitPlayVideo Called");
            }

            if ( PlayerPrefs.GetInt("ExternalGranted") == 1)
            {
                m_marshmallowpopup.HidePopUp();
                Application.LoadLevel(NextScene);
            }
        }
        else
        {
            // A false value after a denial means Android will not show its own prompt again. The
            // popup's Yes button is therefore pointed at app settings, and EventDelegate.Set drops
            // its earlier handlers. When a rationale can still be shown, nothing happens here.
            if (permissionData.CanShowRationalDialog == false)
            {

                m_marshmallowpopup.gameObject.SetActive(true);
                m_marshmallowpopup.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                EventDelegate.Set(m_marshmallowpopup.Yes_btn.onClick, m_marshmallowpopup.GoToAppSettings);


                m_marshmallowpopup.Yesbtn_label.text = "App Settings";

                if ( !AndroidPermissionUtil.IsPermissionGranted(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE))
                {
                    string defaultMessage = "To play " + GameName + ", please go to " +
                    "\nSettings - Apps -" + GameName + "- Permissions " +
                    "\nto grant access to Storage Permission: " +
                    "\nPhotos / Media / Files";
                    m_marshmallowpopup.Popup_Desc.text = defaultMessage;
                }


            }
        }
    }
	/// <summary>
	/// The positive button opens app settings and marks the trip so the next resume retries. The
	/// negative button quits, and any other button is ignored.
	/// </summary>
	private static void onDialogClicked(DialogButton clickedButton) {
	    switch (clickedButton) {
	    case DialogButton.POSITIVE:
	        MarshMallowManager.hasUserGoneToSettings = true;
	        AndroidPermissionUtil.OpenAppSettings();
	        break;
	    case DialogButton.NEGATIVE:
            Application.Quit();
	        break;
	    }
	}
    void OnApplicationPause(bool Pause)
    {
        // Only a resume (Pause false) after a trip to settings counts. The flag is cleared even
        // when no request is made, so each return from settings triggers at most one retry.
        if (!Pause && MarshMallowManager.hasUserGoneToSettings)
        {
            AndroidPermissionUtil.onDialogButtonClickedCallback = button => onDialogClicked((DialogButton)button);
            if (!MarshMallowManager.ExternalGranted)
             AndroidPermissionUtil.RequestPermissionForAndroid(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE, "Enable Storage permission to allow the app to read the game data from storage in order to save game progress. Without access to the device's storage game can not be played", "Next", "Exit", "");
            MarshMallowManager.hasUserGoneToSettings = false;

        }
    }
}
