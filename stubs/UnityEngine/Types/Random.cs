// Stand-in for UnityEngine.Random: a seeded pseudo-random source (max exclusive for ints, inclusive for floats).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random source = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
        }
    }
}
