// Stand-in for UnityEngine.Time: simulated time, advanced one fixed step a frame by the Engine.
namespace UnityEngine
{
    /// <summary>
    /// realtimeSinceStartup counts unscaled simulated steps here, not the real clock as in Unity.
    /// </summary>
    public static class Time
    {
        static float scale = 1f;

        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get { return Engine.frameCount; } }

        internal static void Advance(float step)
        {
            deltaTime = step * scale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Restart()
        {
            scale = 1f;
            deltaTime = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
        }
    }
}
