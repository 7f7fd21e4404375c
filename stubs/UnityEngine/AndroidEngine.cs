// Host-only part of the engine stand-in for the Android bridge (see AndroidJavaObject); src never
// uses it. Tests read the analytics events and set the next billing answer here.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        // Each analytics event sent, as the arguments of its SendEvent call: { name } or { name, params }.
        public static readonly List<string[]> AnalyticsEvents = new List<string[]>();

        // The answer to the next Pay call ("success", "cancel" or "fail"); null answers "fail".
        public static string PayAnswer;

        // Engine.Reset forgets both.
        static partial void ResetHost()
        {
            AnalyticsEvents.Clear();
            PayAnswer = null;
        }
    }
}
