// Stand-in for the Unity 4 engine API: AndroidJavaObject/AndroidJavaClass (the Android activity, which a console host can't have).
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Logs every call. "Pay" answers unpaid: next frame "UI Root" gets MsgPay("1"), as the Java side would
    /// send with UnitySendMessage. Only a test's own AnswerPaidForTest(true) makes it answer "0".
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal static bool s_answerPaid;
        readonly string m_className;

        public AndroidJavaObject(string className, params object[] args) { m_className = className; }

        /// <summary>For tests only: the billing answer (paid or not) of later Pay calls.</summary>
        public static void AnswerPaidForTest(bool paid) { s_answerPaid = paid; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject.Call " + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(a => Convert.ToString(a))) + ")");
            if (methodName == "Pay")
            {
                string code = s_answerPaid ? "0" : "1";
                Engine.s_nextFrame.Add(() =>
                {
                    GameObject root = Engine.FindActive("UI Root");
                    if (root != null) root.SendMessage("MsgPay", code, SendMessageOptions.DontRequireReceiver);
                });
            }
        }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
            return default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
