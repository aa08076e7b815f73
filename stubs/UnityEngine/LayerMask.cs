// Stand-in for Unity's engine (UnityEngine): LayerMask and the project's layer table.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own (the names the game's code asks for).
        private static readonly string[] s_LayerNames = new string[32];

        static LayerMask()
        {
            s_LayerNames[0] = "Default";
            s_LayerNames[1] = "TransparentFX";
            s_LayerNames[2] = "Ignore Raycast";
            s_LayerNames[4] = "Water";
            s_LayerNames[5] = "UI";
            s_LayerNames[8] = "Player";
            s_LayerNames[9] = "AI";
        }

        /// <summary>The layer's index, or -1 for a name that is not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_LayerNames.Length; i++)
            {
                if (s_LayerNames[i] != null && s_LayerNames[i] == layerName) return i;
            }
            return -1;
        }
    }
}
