// Stand-in for Unity's AndroidJavaClass (a Java class on Android); see AndroidJavaObject for what it
// answers. Only "com.unity3d.player.UnityPlayer" is used, for its static "currentActivity".
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
