// Part of the stand-in for Unity's Android bridge (not a Unity class): the billing answer that Java
// would send back. On the first frame after the Pay call it sends the answer to the named object,
// then removes itself.
namespace UnityEngine
{
    internal class AndroidPayAnswer : MonoBehaviour
    {
        private string objectName;
        private string methodName;
        private string answer;
        private int callFrame;

        internal void Set(string objectName, string methodName, string answer)
        {
            this.objectName = objectName;
            this.methodName = methodName;
            this.answer = answer;
            callFrame = Time.frameCount;
        }

        void Update()
        {
            if (objectName == null || Time.frameCount <= callFrame) return;
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(methodName, answer);
            objectName = null;
            Destroy(gameObject);
        }
    }
}
