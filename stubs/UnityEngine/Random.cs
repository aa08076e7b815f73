// Stand-in for Unity's engine (UnityEngine): Random, a seeded generator with Unity's ranges.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>Restarts the sequence from a seed, so the same seed gives the same numbers.</summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>A float from 0 to 1, both ends included.</summary>
        public static float value
        {
            get { return generator.Next(0, 16777217) / 16777216f; }
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int from min (included) to max (excluded); min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + generator.Next(max - min);
            // Unity's reversed range: from max (excluded) to min (included).
            return max + 1 + generator.Next(min - max);
        }
    }
}
