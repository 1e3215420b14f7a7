// Stand-in for the Android Java layer, which is not rebuilt: Unity's bridge classes and the game's
// activity with the MiliPay payment SDK, a billing service. The activity answers by SendMessage to
// the object named "MiliPay", as the Java side's UnitySendMessage does. A payment answers "fail"
// unless a test's own call sets paid; it never answers as a review build.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public virtual void Call(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)new JavaActivity() : default;
    }

    /// <summary>The game's Android activity with the MiliPay SDK.</summary>
    public class JavaActivity : AndroidJavaObject
    {
        public static bool paid;
        public static string isShowShop = "1", isShowNotice = "1", isShowAD = "1";
        /// <summary>Each call the activity has received, with its argument.</summary>
        public static readonly List<string> calls = new List<string>();

        public override void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + (args.Length > 0 ? " " + args[0] : ""));
            switch (methodName)
            {
                case "u3dToJava_initQuest":
                    UnitySendMessage("javaToU3d_isShenHeBao", "0");
                    UnitySendMessage("javaToU3d_isShowShop", isShowShop);
                    UnitySendMessage("javaToU3d_isShowNotice", isShowNotice);
                    UnitySendMessage("javaToU3d_isShowAD", isShowAD);
                    UnitySendMessage("javaToU3d_InitEnd", "");
                    break;
                case "u3dToJava_msg":
                    UnitySendMessage("javaToU3d_back", paid ? "success" : "fail");
                    break;
                case "u3dToJava_exit":
                    Application.Quit();
                    break;
            }
        }

        static void UnitySendMessage(string methodName, string message) => GameObject.Find("MiliPay").SendMessage(methodName, message);
    }
}
