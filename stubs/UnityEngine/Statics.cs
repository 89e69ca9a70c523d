// Stand-in for UnityEngine's static services: Time, Input, Application, Screen, Debug, Resources, Physics, Gizmos, Profiler (Unity is not rebuilt; see README).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Game time, advanced by UnityHost.Frame(dt): deltaTime = dt * timeScale.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>Game time since the last scene load; 0 in the first frame after the load.</summary>
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            deltaTime = time = timeSinceLevelLoad = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// Input as the host sets it for the frame (SetMousePosition, SetMouseButton, SetKeyDown, SetTouches).
    /// Button Down/Up come from comparing with the previous frame; keys and touches last one frame.
    /// </summary>
    public static class Input
    {
        private static readonly bool[] s_button = new bool[3];
        private static readonly bool[] s_buttonBefore = new bool[3];
        private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        private static Touch[] s_touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }

        public static bool GetMouseButton(int button) { return Valid(button) && s_button[button]; }
        public static bool GetMouseButtonDown(int button) { return Valid(button) && s_button[button] && !s_buttonBefore[button]; }
        public static bool GetMouseButtonUp(int button) { return Valid(button) && !s_button[button] && s_buttonBefore[button]; }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }

        private static bool Valid(int button) { return button >= 0 && button < 3; }

        // ------------------------------------------------ host side

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        /// <summary>Holds or releases a mouse button from the next frame on.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (Valid(button))
                s_button[button] = down;
        }

        /// <summary>The key is down for the next frame only.</summary>
        public static void SetKeyDown(KeyCode key) { s_keys.Add(key); }

        /// <summary>The touches seen during the next frame only (none unless set).</summary>
        public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }

        /// <summary>End of a frame: the buttons become the previous state; keys and touches are spent.</summary>
        internal static void EndFrame()
        {
            Array.Copy(s_button, s_buttonBefore, s_button.Length);
            s_keys.Clear();
            s_touches = new Touch[0];
        }

        internal static void Reset()
        {
            Array.Clear(s_button, 0, s_button.Length);
            Array.Clear(s_buttonBefore, 0, s_buttonBefore.Length);
            s_keys.Clear();
            s_touches = new Touch[0];
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }

    /// <summary>
    /// The device. platform is Android unless the host sets it (the game is an Android game); OpenURL is
    /// recorded in openedURLs.
    /// </summary>
    public static class Application
    {
        private static string s_dataPath;
        private static string s_persistentDataPath;

        public static readonly List<string> openedURLs = new List<string>();
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>
        /// The project's Assets folder: unless set, the first folder holding Assets/Table found walking up
        /// from the current directory, then from the program's directory.
        /// </summary>
        public static string dataPath
        {
            get { return s_dataPath ?? (s_dataPath = FindAssets()); }
            set { s_dataPath = value; }
        }

        /// <summary>The save folder; unless set, ./save under the current directory. Created on first read.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                    s_persistentDataPath = Path.GetFullPath("save");
                try { Directory.CreateDirectory(s_persistentDataPath); } catch (IOException) { }
                return s_persistentDataPath;
            }
            set { s_persistentDataPath = value; }
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }

        private static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Table")))
                        return Path.Combine(d.FullName, "Assets").Replace('\\', '/');
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/');
        }

        internal static void Reset()
        {
            openedURLs.Clear();
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
        }
    }

    /// <summary>
    /// Log lines go to UnityHost.Log (and to UnityHost.Echo when set); errors and exceptions also go to
    /// UnityHost.Errors and standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { UnityHost.AddLog("Log: " + message, false); }
        public static void LogWarning(object message) { UnityHost.AddLog("Warning: " + message, false); }
        public static void LogError(object message) { UnityHost.AddLog("Error: " + message, true); }
    }

    /// <summary>
    /// Assets by path. TextAsset: Application.dataPath/Resources/&lt;path&gt; with .bytes, .txt or .xml (null
    /// when missing). GameObject: the prefab the host registered (UnityHost.RegisterPrefab), built once
    /// as an asset (never runs; Instantiate gives active, running copies), else a blank placeholder
    /// GameObject (missing art). A component type: that component of the prefab. AudioClip, Texture,
    /// Texture2D, Sprite, Material: blank placeholders.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] s_textExtensions = { ".bytes", ".txt", ".xml" };

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path)
        {
            if (Engine.prefabBuilders.ContainsKey(Engine.PathKey(path)))
                return Engine.LoadPrefab(path);
            return (Object)LoadText(path) ?? Engine.LoadPrefab(path);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (t == typeof(Object))
                return Load(path);
            if (t == typeof(TextAsset))
                return LoadText(path);
            if (t == typeof(GameObject))
                return Engine.LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(t))
                return Engine.LoadPrefab(path)?.GetComponent(t);
            string n = Engine.PathKey(path);
            n = n.Substring(n.LastIndexOf('/') + 1);
            if (t == typeof(AudioClip))
                return new AudioClip { name = n };
            if (t == typeof(Sprite))
                return new Sprite { name = n };
            if (t == typeof(Texture2D) || t == typeof(Texture))
                return new Texture2D(4, 4) { name = n };
            if (t == typeof(Material))
                return new Material { name = n };
            return null;
        }

        private static TextAsset LoadText(string path)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", (path ?? "").Replace('\\', '/').TrimStart('/'));
            foreach (string ext in s_textExtensions)
                if (File.Exists(basePath + ext))
                    return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = Path.GetFileName(basePath) };
            return null;
        }
    }

    /// <summary>No physics engine: rays hit nothing (trigger messages are sent by the frame loop, see UnityHost).</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    /// <summary>Unity 5's UnityEngine.Profiler (uint results): the managed memory the .NET runtime reports.</summary>
    public static class Profiler
    {
        public static uint GetMonoUsedSize() { return Clamp(GC.GetTotalMemory(false)); }
        public static uint GetMonoHeapSize() { return Clamp(Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false))); }
        public static uint GetTotalAllocatedMemory() { return Clamp(Environment.WorkingSet); }
        public static uint GetTotalReservedMemory() { return Clamp(Math.Max(Environment.WorkingSet, GC.GetGCMemoryInfo().TotalCommittedBytes)); }

        private static uint Clamp(long v) { return v < 0 ? 0u : (v > uint.MaxValue ? uint.MaxValue : (uint)v); }
    }
}
