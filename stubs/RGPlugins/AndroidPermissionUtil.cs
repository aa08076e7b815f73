// Stand-in for the RGPlugins Android permission helper: answers permission requests from settings the start can change.
using System;
using UnityEngine;

namespace RGPlugins.Utilities
{
    /// <summary>
    /// A permission is granted when asked, unless the start says to refuse: RefusePermissions (env
    /// PERMISSION_REFUSE=1) refuses and the prompt may be shown again; PermanentlyRefused (env
    /// PERMISSION_REFUSE=permanent) refuses with "don't ask again". Grants are kept on the device
    /// (in PlayerPrefs, which is the app's storage), so a second start finds them. A request that
    /// offers a negative button shows the plugin's own dialog: a refusing user leaves it with that
    /// button, reported through onDialogButtonClickedCallback (1 positive, 2 negative, 3 neutral).
    /// Opening the app's settings leaves the app and comes back to it (OnApplicationPause).
    /// </summary>
    public static class AndroidPermissionUtil
    {
        public const string PERMISSION_WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";

        public static bool RefusePermissions { get { return Environment.GetEnvironmentVariable("PERMISSION_REFUSE") == "1"; } }
        public static bool PermanentlyRefused { get { return Environment.GetEnvironmentVariable("PERMISSION_REFUSE") == "permanent"; } }

        public const int DIALOG_BUTTON_NEGATIVE = 2;

        public static event Action<PermissionData> OnPermissionRequestCallback;
        public static Action<bool> onAllRequiredPermissionGrantedCallback;
        public static Action<int> onDialogButtonClickedCallback;

        const string GrantKeyPrefix = "RGPlugins.PermissionGranted.";

        public static bool IsPermissionGranted(string permission)
        {
            return PlayerPrefs.GetInt(GrantKeyPrefix + permission, 0) == 1;
        }

        public static void RequestPermissionForAndroid(string permission, string rationale, string positiveButton, string negativeButton, string title)
        {
            Debug.Log("Permission: asked for " + permission + " (" + rationale + ")");
            bool granted = Ask(permission);
            if (OnPermissionRequestCallback != null)
            {
                PermissionData data = new PermissionData();
                data.name = permission;
                data.Permission = permission;
                data.CanShowRationalDialog = !granted && !PermanentlyRefused;
                OnPermissionRequestCallback(data);
            }
            if (!granted && !string.IsNullOrEmpty(negativeButton))
            {
                Debug.Log("Permission: dialog button \"" + negativeButton + "\" pressed");
                if (onDialogButtonClickedCallback != null)
                {
                    onDialogButtonClickedCallback(DIALOG_BUTTON_NEGATIVE);
                }
            }
        }

        public static void AskOnlyOptionalPermissions()
        {
            Debug.Log("Permission: asked for the optional permissions");
            bool granted = !RefusePermissions && !PermanentlyRefused;
            Debug.Log("Permission: optional permissions " + (granted ? "granted" : "refused"));
            if (onAllRequiredPermissionGrantedCallback != null)
            {
                onAllRequiredPermissionGrantedCallback(granted);
            }
        }

        public static void OpenAppSettings()
        {
            Debug.Log("Permission: app settings opened");
            EngineLoop.BroadcastApplicationPause(true);
            Debug.Log("Permission: back from app settings");
            EngineLoop.BroadcastApplicationPause(false);
        }

        static bool Ask(string permission)
        {
            if (IsPermissionGranted(permission))
            {
                return true;
            }
            if (RefusePermissions || PermanentlyRefused)
            {
                Debug.Log("Permission: " + permission + " refused" + (PermanentlyRefused ? " permanently" : ""));
                return false;
            }
            PlayerPrefs.SetInt(GrantKeyPrefix + permission, 1);
            PlayerPrefs.Save();
            Debug.Log("Permission: " + permission + " granted");
            return true;
        }
    }
}
