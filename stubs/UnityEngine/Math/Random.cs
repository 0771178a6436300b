// Stand-in for the Unity engine: UnityEngine.Random, a seeded generator so every run repeats.
namespace UnityEngine
{
    public static class Random
    {
        const int DefaultSeed = 12345;
        static System.Random s_Rng = new System.Random(DefaultSeed);

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        // Uniform in [0, 1], both ends included, as in Unity.
        public static float value => (float)(s_Rng.NextInt64(0, (1L << 24) + 1) / (double)(1 << 24));

        // Float range: both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // Int range: max excluded; returns min when max == min (and counts down when max < min, as Unity does).
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)s_Rng.NextInt64(min, max);
            return (int)(min - s_Rng.NextInt64(0, (long)min - max));
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
