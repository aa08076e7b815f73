// Stand-in for Unity's engine (UnityEngine): Application (platform, reachability, URLs, quitting, levels).
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        /// <summary>From the environment variable UNITY_PLATFORM (a RuntimePlatform name), Android by default.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                return Enum.TryParse(env, true, out RuntimePlatform p) ? p : RuntimePlatform.Android;
            }
        }
        public static NetworkReachability internetReachability { get { return EngineLoop.Reachability; } }

        public static int targetFrameRate { get; set; } = -1;

        public static void LoadLevel(string name) { EngineLoop.LoadScene(name); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>Sends OnApplicationQuit, saves PlayerPrefs and asks the host to stop.</summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            EngineLoop.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            EngineLoop.QuitRequested = true;
        }

        internal static void ResetState()
        {
            targetFrameRate = -1;
        }
    }
}
