// Stand-in for the RGPlugins device-facts helper: API level from env UNITY_API_LEVEL (default 28), store platform from the engine's platform.
using System;
using UnityEngine;

namespace RGPlugins.Utilities
{
    public enum Plateform
    {
        android,
        iOS,
        amazon
    }

    public static class DeviceInfoManager
    {
        public static int GetDeviceAPILevel()
        {
            int level;
            if (int.TryParse(Environment.GetEnvironmentVariable("UNITY_API_LEVEL"), out level))
            {
                return level;
            }
            return 28;
        }

        public static Plateform GetPlatform()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer ? Plateform.iOS : Plateform.android;
        }
    }
}
