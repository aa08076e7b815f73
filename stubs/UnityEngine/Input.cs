// Stand-in for Unity's engine (UnityEngine): Input and Touch, answered from touches the start feeds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>The touches of the current frame; the start fills and clears it.</summary>
        public static List<Touch> SimulatedTouches = new List<Touch>();

        public static int touchCount { get { return SimulatedTouches.Count; } }

        public static Touch[] touches { get { return SimulatedTouches.ToArray(); } }
    }
}
