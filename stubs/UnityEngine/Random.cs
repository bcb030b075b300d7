// Stand-in for the Unity engine: Random, one shared generator that tests can seed.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>An int in [min, max): max is excluded; min when the range is empty.</summary>
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;

        /// <summary>A float in [min, max]: both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>A float in [0, 1]: both ends included.</summary>
        public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
    }
}
