// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass): reaches no device (Unity is not rebuilt; see README).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Java object that is never reached. Every call is recorded in calls (e.g.
    /// "Call com.unity3d.player.UnityPlayer.currentActivity.Toast1()") and answers a default value; an
    /// answer of type AndroidJavaObject is a further stand-in object, so chained calls go on.
    /// </summary>
    public class AndroidJavaObject
    {
        /// <summary>Every call made, in order (cleared by UnityHost.Reset).</summary>
        public static readonly List<string> calls = new List<string>();

        private readonly string m_name;

        internal AndroidJavaObject(string name, bool quiet) { m_name = name; }

        public void Call(string methodName, params object[] args) { Record("Call", m_name + "." + methodName, args); }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            calls.Add("GetStatic " + m_name + "." + fieldName);
            return Answer<FieldType>(m_name + "." + fieldName);
        }

        private static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(name, true);
            if (typeof(T) == typeof(AndroidJavaClass))
                return (T)(object)new AndroidJavaClass(name, true);
            if (typeof(T) == typeof(string))
                return (T)(object)"";
            return default(T);
        }

        private static void Record(string kind, string target, object[] args)
        {
            calls.Add(kind + " " + target + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { calls.Add("Class " + className); }
        internal AndroidJavaClass(string name, bool quiet) : base(name, quiet) { }
    }
}
