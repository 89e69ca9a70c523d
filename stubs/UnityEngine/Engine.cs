// Stand-in for Unity's native engine core: object registry, messages, destroy, Instantiate, scenes, prefabs and triggers (Unity is not rebuilt; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // [Serializable]/[NonSerialized] are read as Unity's serialiser reads them

namespace UnityEngine
{
    /// <summary>
    /// The engine's state. The host drives it through UnityHost; the Unity types call in here.
    /// </summary>
    internal static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();         // scene objects, creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // scene scripts, AddComponent order
        private static readonly List<GameObject> s_assets = new List<GameObject>();
        internal static int assetDepth;   // > 0 while a prefab builder runs: new objects are prefab assets
        private static int s_deferDepth;  // > 0 while a scene is built or a copy made: Awake/OnEnable wait
        private static readonly List<GameObject> s_deferred = new List<GameObject>();
        internal static bool inFrame;

        // ---------------------------------------------------------------- registry

        internal static void Register(GameObject go)
        {
            if (go.m_isAsset)
            {
                s_assets.Add(go);
                return;
            }
            objects.Add(go);
            if (s_deferDepth > 0)
                s_deferred.Add(go);
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("AddComponent: " + type + " is not a concrete Component type");
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                c = (Component)RuntimeHelpers.GetUninitializedObject(type);
            }
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour mb && !go.m_isAsset)
                behaviours.Add(mb);
            return c;
        }

        private static void Compact()
        {
            objects.RemoveAll(o => o.m_destroyed);
            behaviours.RemoveAll(b => b.m_destroyed);
        }

        // ---------------------------------------------------------------- messages

        private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Type[] s_colliderArg = { typeof(Collider) };

        /// <summary>The message method by name on the script's class or its bases (private too), cached per type.</summary>
        private static MethodInfo FindMessage(Type type, string name, Type[] args)
        {
            if (s_messages.TryGetValue((type, name), out MethodInfo m))
                return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, flags, null, args, null);
            s_messages[(type, name)] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, Type.EmptyTypes);
            if (m == null)
                return;
            object result = Call(m, mb, null);
            if (result is IEnumerator routine && message == "Start")
                StartCoroutine(mb, routine);
        }

        private static void SendTrigger(MonoBehaviour mb, string message, Collider other)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, s_colliderArg);
            if (m != null)
                Call(m, mb, new object[] { other });
        }

        private static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                UnityHost.Report(e.InnerException ?? e);
                return null;
            }
        }

        // ---------------------------------------------------------------- active state

        internal static void BeginDefer() { s_deferDepth++; }

        internal static void EndDefer()
        {
            if (--s_deferDepth > 0)
                return;
            GameObject[] list = s_deferred.ToArray();
            s_deferred.Clear();
            HashSet<GameObject> seen = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in list)
                if (seen.Add(go))
                    Sync(go);
        }

        /// <summary>Brings the scripts of one object in line with its active/enabled state (Awake, OnEnable, OnDisable).</summary>
        internal static void Sync(GameObject go)
        {
            if (go.m_isAsset || go.m_destroyed)
                return;
            if (s_deferDepth > 0)
            {
                s_deferred.Add(go);
                return;
            }
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb)
                    SyncOne(mb);
        }

        internal static void SyncTree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            Subtree(root.transform, tree);
            foreach (GameObject go in tree)
                Sync(go);
        }

        private static void Subtree(Transform t, List<GameObject> list)
        {
            list.Add(t.m_gameObject);
            foreach (Transform c in t.m_children.ToArray())
                Subtree(c, list);
        }

        private static void SyncOne(MonoBehaviour mb)
        {
            if (mb.m_destroyed)
                return;
            GameObject go = mb.m_gameObject;
            if (!go.activeInHierarchy)
            {
                if (mb.m_enabledSent)
                {
                    mb.m_enabledSent = false;
                    Send(mb, "OnDisable");
                }
                StopCoroutines(mb, null, null);
                return;
            }
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
                if (mb.m_destroyed || !go.activeInHierarchy)
                    return;
            }
            if (mb.m_enabled && !mb.m_enabledSent)
            {
                mb.m_enabledSent = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.m_enabled && mb.m_enabledSent)
            {
                mb.m_enabledSent = false;
                Send(mb, "OnDisable");
            }
        }

        // ---------------------------------------------------------------- destroy

        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> s_timedDestroys = new List<KeyValuePair<Object, float>>();

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!Object.IsAlive(obj) || obj.m_destroyQueued)
                return;
            GameObject go = obj as GameObject ?? (obj as Component)?.m_gameObject;
            if (go != null && go.m_isAsset)
            {
                Debug.LogError("Destroying assets is not permitted: " + obj.name);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy a Transform component; destroy its GameObject instead");
                return;
            }
            if (delay > 0f)
            {
                s_timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
                return;
            }
            obj.m_destroyQueued = true;
            s_destroyQueue.Add(obj);
        }

        internal static void QueueDueDestroys()
        {
            foreach (KeyValuePair<Object, float> p in s_timedDestroys.ToArray())
            {
                if (Time.time < p.Value)
                    continue;
                s_timedDestroys.Remove(p);
                QueueDestroy(p.Key, 0f);
            }
        }

        internal static void ProcessDestroys()
        {
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        /// <summary>Destroys at once: OnDisable then OnDestroy (for scripts that had Awake), then the object is fake-null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
                return;
            if (obj is GameObject go)
                DestroyGameObject(go);
            else if (obj is Transform t)
                DestroyGameObject(t.m_gameObject);
            else if (obj is Component c)
                DestroyComponent(c);
            else
                obj.m_destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_dying)
                return;
            go.m_dying = true; // a second Destroy from OnDisable/OnDestroy does nothing
            List<GameObject> tree = new List<GameObject>();
            Subtree(go.transform, tree);
            if (!go.m_isAsset)
            {
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_enabledSent && !mb.m_destroyed)
                        {
                            mb.m_enabledSent = false;
                            Send(mb, "OnDisable");
                        }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
                            Send(mb, "OnDestroy");
            }
            Transform t = go.transform;
            if (t.m_parent != null)
                t.m_parent.m_children.Remove(t);
            t.m_parent = null;
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_components)
                {
                    c.m_destroyed = true;
                    if (c is MonoBehaviour mb)
                        StopCoroutines(mb, null, null);
                }
                g.m_destroyed = true;
            }
            Compact();
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_dying)
                return;
            c.m_dying = true;
            if (c is MonoBehaviour mb && !c.m_gameObject.m_isAsset)
            {
                if (mb.m_enabledSent)
                {
                    mb.m_enabledSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.m_awoken)
                    Send(mb, "OnDestroy");
                StopCoroutines(mb, null, null);
            }
            c.m_gameObject.m_components.Remove(c);
            c.m_destroyed = true;
            Compact();
        }

        // ---------------------------------------------------------------- Instantiate

        /// <summary>
        /// Copies an object with its components and children. Fields that Unity serialises (public or
        /// [SerializeField], not delegates) are copied; references into the copied tree point at the
        /// copies, other references stay. Awake/OnEnable of the copy run after the whole copy is made.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            if (src == null)
                return original.CloneShallow();

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            BeginDefer();
            try
            {
                GameObject root = CloneTree(src, map, pairs);
                root.name = src.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs)
                    CopyFields(p.Key, p.Value, map, 0);
                Transform rt = root.transform, st = src.transform;
                if (parent != null)
                {
                    rt.SetParent(parent, false);
                    if (worldSpace)
                    {
                        rt.position = st.position;
                        rt.rotation = st.rotation;
                    }
                }
                else
                {
                    rt.localPosition = st.position;
                    rt.localRotation = st.rotation;
                }
                if (pos.HasValue)
                {
                    rt.position = pos.Value;
                    rt.rotation = rot ?? Quaternion.identity;
                }
                return (Object)map[original];
            }
            finally
            {
                EndDefer();
            }
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            // Only the local position, rotation, scale and sizeDelta of the transform are carried
            // over. Unity's Instantiate copies every serialized RectTransform value, including
            // anchors and pivot.
            RectTransform st = (RectTransform)src.transform, dt = (RectTransform)go.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            dt.sizeDelta = st.sizeDelta;
            foreach (Component c in src.m_components.ToArray())
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component d = CreateComponent(go, c.GetType());
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in st.m_children.ToArray())
            {
                GameObject cg = CloneTree(child.m_gameObject, map, pairs);
                cg.transform.m_parent = dt;
                dt.m_children.Add(cg.transform);
            }
            return go;
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_copyFields = new Dictionary<Type, FieldInfo[]>();

        private static FieldInfo[] CopyFieldsOf(Type t)
        {
            if (s_copyFields.TryGetValue(t, out FieldInfo[] fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    continue;
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    list.Add(f);
            }
            fields = list.ToArray();
            s_copyFields[t] = fields;
            return fields;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in CopyFieldsOf(t))
                    if (TryCopy(f.GetValue(src), map, depth, out object value))
                        f.SetValue(dst, value);
        }

        private static bool TryCopy(object v, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = null;
            // A null stays null here. For a field of a [Serializable] class type without
            // [SerializeReference], Unity's serializer gives the copy a fresh instance instead of
            // null.
            if (v == null)
                return true;
            if (v is Object o)
            {
                copy = map.TryGetValue(o, out object m) ? m : o;
                return true;
            }
            Type vt = v.GetType();
            // Any struct is copied whole, private fields included. Unity copies a struct field
            // only when its type is serializable, and then only that struct's serialized fields.
            if (vt.IsValueType || v is string)
            {
                copy = v;
                return true;
            }
            if (v is Events.UnityEventBase)
            {
                copy = Activator.CreateInstance(vt, true); // listeners added in code are not copied
                return true;
            }
            if (depth > 8 || v is Delegate)
                return false;
            if (v is Array arr && arr.Rank == 1)
            {
                Array a = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    if (!TryCopy(arr.GetValue(i), map, depth + 1, out object e))
                        return false;
                    a.SetValue(e, i);
                }
                copy = a;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)v)
                {
                    if (!TryCopy(item, map, depth + 1, out object e))
                        return false;
                    list.Add(e);
                }
                copy = list;
                return true;
            }
            // The copy is built as the value's runtime type. Without [SerializeReference], Unity
            // rebuilds such a field as its declared type, so the data of a derived class is lost
            // there.
            if ((vt.Attributes & TypeAttributes.Serializable) != 0 && vt.Assembly != typeof(object).Assembly)
            {
                try
                {
                    copy = Activator.CreateInstance(vt, true);
                }
                catch (MissingMethodException)
                {
                    copy = RuntimeHelpers.GetUninitializedObject(vt);
                }
                CopyFields(v, copy, map, depth + 1);
                return true;
            }
            return false;
        }

        // ---------------------------------------------------------------- scenes

        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static bool justLoaded;

        internal static void RequestScene(string name)
        {
            if (name == null || !sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered (UnityHost.RegisterScene)");
                return;
            }
            pendingScene = name;
        }

        internal static void LoadPendingScene()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                    if (Object.IsAlive(go) && go.transform.m_parent == null && !go.m_keepOnLoad)
                        DestroyNow(go);
                activeScene = name;
                Time.timeSinceLevelLoad = 0f;
                justLoaded = true;
                BeginDefer();
                try
                {
                    sceneBuilders[name]();
                }
                finally
                {
                    EndDefer();
                }
            }
        }

        // ---------------------------------------------------------------- prefabs (Resources)

        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

        internal static string PathKey(string path) { return (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant(); }

        /// <summary>
        /// The prefab asset for a path: built once by the host's builder, else a blank placeholder. Built in
        /// asset mode: its objects are outside the scene and get no messages. Its root counts as active
        /// (as prefab files are saved), so Instantiate gives an active copy.
        /// </summary>
        internal static GameObject LoadPrefab(string path)
        {
            string key = PathKey(path);
            if (s_prefabs.TryGetValue(key, out GameObject go) && Object.IsAlive(go))
                return go;
            assetDepth++;
            try
            {
                if (prefabBuilders.TryGetValue(key, out Func<GameObject> builder))
                    go = builder();
                else
                    go = new GameObject(key.Substring(key.LastIndexOf('/') + 1));
            }
            finally
            {
                assetDepth--;
            }
            if (go != null)
                go.m_activeSelf = true; // an asset never runs, so a builder may leave it inactive; its copies start active
            s_prefabs[key] = go;
            return go;
        }

        internal static void ForgetPrefab(string path) { s_prefabs.Remove(PathKey(path)); }

        // ---------------------------------------------------------------- triggers

        private static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Pairs of active, enabled colliders on different objects whose bounds overlap, where at least
        /// one has a Rigidbody (on its object or a parent): OnTriggerEnter the first frame, OnTriggerStay
        /// after, OnTriggerExit when they part (not when one is destroyed or deactivated).
        /// </summary>
        internal static void RunTriggers()
        {
            List<Collider> cols = new List<Collider>();
            foreach (GameObject go in objects.ToArray())
                if (!go.m_destroyed && go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (c is Collider col && col.enabled && !col.m_destroyed)
                            cols.Add(col);

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
            {
                Collider a = cols[i];
                Rigidbody ra = a.attachedRigidbody;
                Bounds ba = a.bounds;
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider b = cols[j];
                    if (a.m_gameObject == b.m_gameObject)
                        continue;
                    Rigidbody rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ((object)ra == rb))
                        continue;
                    // Overlap is tested on axis-aligned bounds, not on the collider shapes that
                    // Unity tests. isTrigger is never checked, so two solid colliders that touch
                    // also get trigger messages. Unity sends trigger messages only when at least
                    // one collider of the pair is a trigger.
                    if (ba.Intersects(b.bounds))
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }

            HashSet<(Collider, Collider)> before = s_contacts;
            s_contacts = now;
            foreach ((Collider, Collider) p in now)
                SendPair(p.Item1, p.Item2, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) p in before)
                if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)
                    SendPair(p.Item1, p.Item2, "OnTriggerExit");
        }

        private static void SendPair(Collider a, Collider b, string message)
        {
            if (!a || !b)
                return;
            SendTriggers(a.m_gameObject, message, b);
            SendTriggers(b.m_gameObject, message, a);
        }

        private static void SendTriggers(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed && go.activeInHierarchy)
                    SendTrigger(mb, message, other);
        }

        // ---------------------------------------------------------------- reset

        internal static void ResetAll()
        {
            foreach (GameObject go in objects.ToArray())
                if (Object.IsAlive(go) && go.transform.m_parent == null)
                    DestroyNow(go);
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            foreach (GameObject go in s_assets)
                go.m_destroyed = true;
            objects.Clear();
            behaviours.Clear();
            s_assets.Clear();
            s_prefabs.Clear();
            s_deferred.Clear();
            s_deferDepth = 0;
            assetDepth = 0;
            s_destroyQueue.Clear();
            s_timedDestroys.Clear();
            s_contacts = new HashSet<(Collider, Collider)>();
            coroutines.Clear();
            activeScene = "";
            pendingScene = null;
            justLoaded = false;
            inFrame = false;
        }
    }
}
