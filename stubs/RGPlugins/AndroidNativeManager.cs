// Stand-in for the RGPlugins Android bridge (Java static calls): answers the calls the game makes from the device settings.
using UnityEngine;

namespace RGPlugins.Utilities
{
    public static class AndroidNativeManager
    {
        /// <summary>The app's Android context; here a plain marker object.</summary>
        public static object GetContextForAndroid()
        {
            return "AndroidContext";
        }

        /// <summary>
        /// The only Java method the game calls is the permission check; any other call is printed
        /// and answers the type's default.
        /// </summary>
        public static T CallStatic<T>(string className, string methodName, params object[] args)
        {
            if (methodName == "isPermissionGranted" && args.Length == 2 && typeof(T) == typeof(bool))
            {
                return (T)(object)AndroidPermissionUtil.IsPermissionGranted((string)args[1]);
            }
            Debug.Log("Android: " + className + "." + methodName + " called");
            return default(T);
        }
    }
}
