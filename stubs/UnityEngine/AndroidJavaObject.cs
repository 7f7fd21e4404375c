// Stand-in for Unity's AndroidJavaObject (the bridge to Java objects on Android). There is no Java:
// the only object is the current activity, and it answers two calls:
// - Call("SendEvent", name[, params]): the analytics event; its arguments are recorded in
//   Engine.AnalyticsEvents and printed to standard output.
// - Call("Pay", ..., objectName, methodName): billing. On the next frame the object of that name gets
//   SendMessage(methodName, answer); the answer is "fail" (unpaid) unless the host has set
//   Engine.PayAnswer, which is used once.
// Other calls and fields do nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(AndroidJavaObject)))
            {
                return (T)(object)new AndroidJavaObject();
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            if (args == null) args = new object[0];
            string[] words = new string[args.Length + 1];
            words[0] = methodName;
            for (int i = 0; i < args.Length; i++) words[i + 1] = args[i] == null ? null : args[i].ToString();

            if (methodName == "SendEvent")
            {
                string[] ev = new string[args.Length];
                Array.Copy(words, 1, ev, 0, args.Length);
                Engine.AnalyticsEvents.Add(ev);
                Console.WriteLine("Android SendEvent " + string.Join(" ", ev));
            }
            else if (methodName == "Pay" && args.Length >= 2)
            {
                string answer = Engine.PayAnswer ?? "fail";
                Engine.PayAnswer = null;
                Console.WriteLine("Android Pay " + string.Join(" ", words, 1, args.Length) + " -> " + answer);
                GameObject go = new GameObject("AndroidPayAnswer");
                AndroidPayAnswer sender = go.AddComponent<AndroidPayAnswer>();
                sender.Set(words[args.Length - 1], words[args.Length], answer);
            }
        }
    }
}
