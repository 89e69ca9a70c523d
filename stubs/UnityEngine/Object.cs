// Stand-in for UnityEngine's Object (fake null, Destroy, Instantiate, DontDestroyOnLoad) and its attributes (Unity is not rebuilt; see README).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and converts to
    /// false ("fake null"), as in Unity.
    /// </summary>
    public class Object
    {
        private static int s_nextId;
        private int m_id;
        private string m_name = "";
        internal bool m_destroyed;       // gone: compares equal to null
        internal bool m_destroyQueued;   // Destroy called; goes at the end of the frame
        internal bool m_dying;           // being destroyed now (OnDisable/OnDestroy running)

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

        public int GetInstanceID()
        {
            if (m_id == 0)
                m_id = ++s_nextId;
            return m_id;
        }

        /// <summary>A fresh copy of a plain asset (texture, material...) for Instantiate.</summary>
        internal Object CloneShallow()
        {
            Object o = (Object)MemberwiseClone();
            o.m_id = 0;
            o.m_destroyed = false;
            o.m_destroyQueued = false;
            o.m_dying = false;
            return o;
        }

        internal static bool IsAlive(Object o) { return (object)o != null && !o.m_destroyed; }

        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return !IsAlive(b);
            if ((object)b == null) return !IsAlive(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other == null) return !IsAlive(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return GetInstanceID(); }

        /// <summary>Destroys at the end of the frame (OnDisable, OnDestroy run then).</summary>
        public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }

        [Obsolete("use Object.Destroy")]
        public static void DestroyObject(Object obj) { Destroy(obj); }

        /// <summary>Keeps the object's root across SceneManager.LoadScene.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsAlive(go))
                go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, false, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
    }

    /// <summary>Marks a non-public field that Instantiate copies (as the inspector serialises it).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
