// Stand-in for Unity's UnityEngine.Random (engine): one seeded generator shared by the whole game.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Generator = new System.Random();

        // Restarts the sequence: the same seed gives the same numbers again.
        public static void InitState(int seed)
        {
            s_Generator = new System.Random(seed);
        }

        // Integer range: min inclusive, max exclusive (returns min when max <= min).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return s_Generator.Next(minInclusive, maxExclusive);
        }

        // Float range: both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = (float)(s_Generator.Next(0, 1 << 24) / (double)((1 << 24) - 1));
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // A float in [0, 1], both ends inclusive.
        public static float value => Range(0f, 1f);
    }
}
