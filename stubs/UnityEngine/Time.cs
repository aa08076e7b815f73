// Stand-in for Unity's engine (UnityEngine): Time, following the simulated clock that EngineLoop advances.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; } = EngineLoop.FrameStep;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; } = EngineLoop.FrameStep;
        /// <summary>
        /// Unlike Unity's real clock, this is the simulated unscaled time, which moves only when a
        /// frame ends.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set
            {
                if (value < 0f) Debug.LogError("Time.timeScale can't be negative");
                else scale = value;
            }
        }

        internal static void BeginFrame()
        {
            deltaTime = EngineLoop.FrameStep * scale;
            unscaledDeltaTime = EngineLoop.FrameStep;
        }

        internal static void EndFrame()
        {
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            scale = 1f;
            time = unscaledTime = 0f;
            frameCount = 0;
            deltaTime = unscaledDeltaTime = EngineLoop.FrameStep;
        }
    }
}
