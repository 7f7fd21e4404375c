// Stand-in for UnityEngine.Input and Screen: state only, no device. The host sets mousePosition and
// mouseButtons; a button's release shows in GetMouseButtonUp for one frame.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] mouseButtons = new bool[3];
        static readonly bool[] held = new bool[3];
        static readonly bool[] released = new bool[3];
        public static bool multiTouchEnabled = true;

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return released[button]; }

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                released[i] = held[i] && !mouseButtons[i];
                held[i] = mouseButtons[i];
            }
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
