// Stand-in for UnityEngine.Application: level loading at the end of the frame, Quit, and the
// writable data folder (persistentDataPath, the host's PrefsFolder).
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { return System.IO.Directory.CreateDirectory(Engine.PrefsFolder).FullName; } }

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static void Quit() { Engine.Quit = true; }

        public static void CaptureScreenshot(string filename) { }
    }
}
