using UnityEngine;

namespace RGPlugins.Utilities
{
    /// <summary>
    /// The plug-in layer's log: every line carries the RGPlugins tag so it can be told apart from
    /// the game's own output.
    /// </summary>
    public static class RGPluginsLogs
    {
        private const string TAG = "[RGPlugins] ";

        public static void Log(string message)
        {
            Debug.Log(TAG + message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(TAG + message);
        }
    }
}
