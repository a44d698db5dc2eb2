// Stand-in for the Android bridge and the channel SDK behind it (a sign-in service: not rebuilt).
// Calls on UnityPlayer's currentActivity are logged in Host.SdkCalls; "sdkLogin" answers by sending
// sdkLoginCallback "uid|session|type|token" (uid from Host.SdkUid) to the object named "Music",
// "sdkEnterServer" answers sdkEnterServerCallback "0". Every other call (payment among them) is
// answered with nothing: nothing is ever paid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            List<string> parts = new List<string>();
            foreach (object a in args ?? new object[0]) parts.Add(a == null ? "null" : a.ToString());
            string call = methodName + "(" + string.Join(", ", parts) + ")";
            Host.SdkCalls.Add(call);
            Debug.Log("SDK " + className + "." + call);
            if (methodName == "sdkLogin")
                Answer("sdkLoginCallback", Host.SdkUid + "|" + Guid.NewGuid().ToString("N") + "|1|" + Guid.NewGuid().ToString("N"));
            else if (methodName == "sdkEnterServer")
                Answer("sdkEnterServerCallback", "0");
        }

        /// <summary>As UnitySendMessage does: the message arrives on the next frame.</summary>
        static void Answer(string method, string value)
        {
            Host.Post(() =>
            {
                GameObject target = GameObject.Find("Music");
                if (target != null) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName == "currentActivity" ? "UnityPlayerActivity" : fieldName);
        }
    }
}
