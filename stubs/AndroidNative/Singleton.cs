// Stands in for the Android Native plug-in's SA.Common.Pattern.Singleton<T> (a scene-independent manager object).
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T s_instance;

        /// <summary>The manager; made on a kept GameObject on first use, and again once that one is destroyed.</summary>
        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    s_instance = obj.AddComponent<T>();
                }
                return s_instance;
            }
        }

        public static bool HasInstance
        {
            get { return s_instance != null; }
        }
    }
}
