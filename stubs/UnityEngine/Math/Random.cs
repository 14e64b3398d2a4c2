// Unity engine stand-in: UnityEngine.Random (a seeded System.Random underneath), only the members the game calls.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random(0);

        // [0, 1] inclusive.
        public static float value => s_Rng.Next(0, 16777217) / 16777216f;

        // min inclusive, max inclusive.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // min inclusive, max exclusive; returns min when equal; when max < min the result is in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return s_Rng.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive) return minInclusive;
            return maxExclusive + 1 + s_Rng.Next(minInclusive - maxExclusive);
        }
    }
}
