// Stand-in for ShareSDK's cn.sharesdk.unity3d.ShareSDK (Unity side of the share SDK). There is no
// Java side: open only records the app key. _callback receives the SDK's answer as Java would send
// it to the callback object (setCallbackObjectName): the result word ("success", "fail" or
// "cancle"), bare or as the "state" of a JSON object. The word is printed and sent on as
// ShareResult(word) to the callback object, where Share handles it.
using System;
using LitJson;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public static class ShareSDK
    {
        private static string callbackObjectName;
        private static string appKey;

        public static void setCallbackObjectName(string name)
        {
            callbackObjectName = name;
        }

        public static void open(string key)
        {
            appKey = key;
            Console.WriteLine("ShareSDK open " + appKey);
        }

        public static void _callback(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            string res = data.Trim();
            if (res.StartsWith("{"))
            {
                JsonData json = JsonMapper.ToObject(res);
                res = json.ContainsKey("state") && json["state"] != null ? json["state"].ToString() : null;
            }
            Console.WriteLine("ShareSDK result " + res);
            if (res == null || callbackObjectName == null) return;
            GameObject target = GameObject.Find(callbackObjectName);
            if (target != null) target.SendMessage("ShareResult", res, SendMessageOptions.DontRequireReceiver);
        }
    }
}
