// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass): reaches no device (Unity is not rebuilt; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Java object that is never reached. Every call is recorded in calls (e.g.
    /// "Call com.unity3d.player.UnityPlayer.currentActivity.Toast1()") and answers a default value; an
    /// answer of type AndroidJavaObject is a further stand-in object, so chained calls go on.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made, in order (cleared by UnityHost.Reset).</summary>
        public static readonly List<string> calls = new List<string>();

        private readonly string m_name;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_name = className;
            Record("New", className, args);
        }

        internal AndroidJavaObject(string name, bool quiet) { m_name = name; }

        public void Call(string methodName, params object[] args) { Record("Call", m_name + "." + methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Record("Call", m_name + "." + methodName, args);
            return Answer<ReturnType>(m_name + "." + methodName + "()");
        }

        public void CallStatic(string methodName, params object[] args) { Record("CallStatic", m_name + "." + methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Record("CallStatic", m_name + "." + methodName, args);
            return Answer<ReturnType>(m_name + "." + methodName + "()");
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            calls.Add("Get " + m_name + "." + fieldName);
            return Answer<FieldType>(m_name + "." + fieldName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            calls.Add("GetStatic " + m_name + "." + fieldName);
            return Answer<FieldType>(m_name + "." + fieldName);
        }

        public void Set<FieldType>(string fieldName, FieldType val) { calls.Add("Set " + m_name + "." + fieldName + "=" + val); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { calls.Add("SetStatic " + m_name + "." + fieldName + "=" + val); }

        public void Dispose() { }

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
