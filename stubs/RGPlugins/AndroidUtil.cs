// Stand-in for the RGPlugins Android toast and native share helpers: printed.
using UnityEngine;

namespace RGPlugins.Utilities
{
    public enum ToastDuration
    {
        LENGTH_LONG
    }

    public enum ToastPosition
    {
        CENTER_BOTTOM
    }

    public static class AndroidUtil
    {
        public static void ShowToast(string message, ToastDuration duration, ToastPosition position)
        {
            Debug.Log("Toast: " + message);
        }
    }

    public static class NativeManager
    {
        public static void NativeAndroidShare()
        {
            Debug.Log("Share: native share sheet opened");
        }
    }
}
