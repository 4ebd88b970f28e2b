// Stand-in for the Unity engine: Random on System.Random, seedable; starts, and restarts on Engine.Reset, from a fixed seed.
namespace UnityEngine
{
    public static class Random
    {
        private const int DefaultSeed = 12345;
        private static System.Random _random = new System.Random(DefaultSeed);

        static Random()
        {
            Engine.Resetting += () => InitState(DefaultSeed);
        }

        public static void InitState(int seed) => _random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            return minInclusive < maxExclusive ? _random.Next(minInclusive, maxExclusive) : _random.Next(maxExclusive + 1, minInclusive + 1);
        }
    }
}
