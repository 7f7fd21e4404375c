// Stands in for Unity's UnityEngine.Random (fixed seed, so every run repeats).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(20140101);

        internal static void Restart() { rng = new System.Random(20140101); }

        // 0..1, both ends included.
        public static float value { get { return rng.Next(0, 16777217) / 16777216f; } }

        // min..max, both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min..max-1; min when max <= min.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
