// Stand-in for Unity's engine (UnityEngine): Screen, SystemInfo and QualitySettings, answered from environment variables and stored state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class EnvValues
    {
        public static int Int(string name, int fallback)
        {
            string s = Environment.GetEnvironmentVariable(name);
            int v;
            if (!string.IsNullOrEmpty(s) && int.TryParse(s.Trim(), out v)) return v;
            return fallback;
        }

        public static string Text(string name, string fallback)
        {
            string s = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(s) ? fallback : s;
        }
    }

    /// <summary>Screen size from UNITY_SCREEN_WIDTH / UNITY_SCREEN_HEIGHT (default 1280x720); SetResolution changes it.</summary>
    public static class Screen
    {
        // Read from the environment until SetResolution changes them.
        private static int? s_Width;
        private static int? s_Height;

        public static int width { get { return s_Width ?? EnvValues.Int("UNITY_SCREEN_WIDTH", 1280); } }
        public static int height { get { return s_Height ?? EnvValues.Int("UNITY_SCREEN_HEIGHT", 720); } }
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
            Console.WriteLine("Screen resolution: " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    /// <summary>Device facts from UNITY_GPU_NAME and UNITY_SYSTEM_MEMORY; the start may change the rest.</summary>
    public static class SystemInfo
    {
        public static string graphicsDeviceName { get { return EnvValues.Text("UNITY_GPU_NAME", "Adreno (TM) 530"); } }
        public static int systemMemorySize { get { return EnvValues.Int("UNITY_SYSTEM_MEMORY", 3072); } }
        /// <summary>Stencil buffer bits supported (0 = none).</summary>
        public static int supportsStencil = 1;
        /// <summary>Render texture formats the device renders to.</summary>
        public static readonly HashSet<RenderTextureFormat> SupportedRenderTextureFormats =
            new HashSet<RenderTextureFormat>((RenderTextureFormat[])Enum.GetValues(typeof(RenderTextureFormat)));

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return SupportedRenderTextureFormats.Contains(format);
        }
    }

    /// <summary>Six quality levels, as in a new Unity project; SetQualityLevel stores (clamped to them) and prints.</summary>
    public static class QualitySettings
    {
        private static int s_Level = 5;

        public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static bool softVegetation = true;

        public static int GetQualityLevel()
        {
            return s_Level;
        }

        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = Mathf.Clamp(index, 0, names.Length - 1);
            Console.WriteLine("Quality level: " + s_Level);
        }
    }
}
