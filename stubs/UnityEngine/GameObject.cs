// Stand-in for UnityEngine's GameObject (Unity is not rebuilt; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object: a transform (always a RectTransform here), components, active flag, tag and layer.
    /// Objects made while a prefab builder runs are prefab assets: outside the scene, no messages.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal bool m_keepOnLoad;
        private string m_tag = "Untagged";
        private int m_layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_isAsset = Engine.assetDepth > 0;
            RectTransform t = new RectTransform();
            t.m_gameObject = this;
            m_components.Add(t);
            Engine.Register(this);
            if (components != null)
                foreach (Type type in components)
                    AddComponent(type);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf)
                        return false;
                return !m_destroyed;
            }
        }

        /// <summary>
        /// Any string is accepted as a tag here. Unity throws a UnityException when assigning a tag
        /// that is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        /// <summary>
        /// Any int is stored as the layer here. Unity only accepts 0 to 31 and logs an error for
        /// any other value.
        /// </summary>
        public int layer { get { return m_layer; } set { m_layer = value; } }

        public bool CompareTag(string tag) { return m_tag == tag; }

        /// <summary>Awake (first time) and OnEnable / OnDisable run at once for the affected components.</summary>
        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed)
                return;
            m_activeSelf = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>On an active object Awake and OnEnable run at once; on an inactive one Awake waits until it is active.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return transform;
            Component c = Engine.CreateComponent(this, componentType);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(transform, includeInactive, list);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_parent)
            {
                T c = t.m_gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.m_gameObject.activeInHierarchy)
                return;
            Collect(t.m_gameObject, list);
            foreach (Transform child in t.m_children.ToArray())
                CollectInChildren(child, includeInactive, list);
        }

        private static void Collect<T>(GameObject go, List<T> list)
        {
            foreach (Component c in go.m_components)
                if (c is T t && !c.m_destroyed)
                    list.Add(t);
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that was never defined gives an empty array here, and null from FindWithTag. Unity
        /// throws a UnityException for such a tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.objects.ToArray())
                if (IsAlive(go) && go.activeInHierarchy && go.m_tag == tag)
                    list.Add(go);
            return list.ToArray();
        }
    }
}
