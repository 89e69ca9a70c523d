// Stand-in for Unity's player (its main loop and scene/prefab files): the host API that drives the engine stand-in (Unity is not rebuilt; see README).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// What Unity's player does, for the host (the start and the tests): registers scene and prefab
    /// builders, runs frames, resets the world.
    /// One frame, in order: time advances; a scene load asked for between frames happens; due timed
    /// Destroys are queued; Start for scripts that have not started; trigger messages (the physics step
    /// comes before Update, as in Unity); Update; coroutines (null, another coroutine);
    /// LateUpdate; WaitForEndOfFrame coroutines; Destroys take effect (OnDisable, OnDestroy); a scene
    /// load asked for during the frame happens; input of the frame is spent.
    /// Exceptions thrown by scripts are caught (as Unity logs them) and kept in Errors.
    /// </summary>
    public static class UnityHost
    {
        /// <summary>Every Debug line (Log, Warning, Error, Exception), the last 2000 kept.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Every Debug.LogError and every exception a script threw in a message, coroutine or trigger (the last 2000).</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>When set, Debug.Log lines are also written here (errors always go to standard error).</summary>
        public static TextWriter Echo;

        /// <summary>
        /// Registers the builder of a scene (as its scene file holds it) for SceneManager.LoadScene(name).
        /// Awake/OnEnable of the objects it makes run after it returns, so it may wire fields first.
        /// </summary>
        public static void RegisterScene(string name, Action builder)
        {
            Engine.sceneBuilders[name] = builder;
        }

        /// <summary>
        /// Registers the builder of the prefab at a Resources path (e.g. "UI/MsgBox"; case and slashes at
        /// the ends do not matter). It runs once, on the first Resources.Load, in asset mode: the objects
        /// it makes are outside the scene and get no messages; Instantiate makes running copies, whose
        /// root is active.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            Engine.prefabBuilders[Engine.PathKey(path)] = builder;
            Engine.ForgetPrefab(path);
        }

        /// <summary>
        /// A clean world: every object destroyed (DontDestroyOnLoad ones too; OnDisable/OnDestroy run),
        /// coroutines, built prefabs, pending destroys and scene loads dropped; Time, Input, Screen,
        /// Random, Application's recorded state (openedURLs, platform, systemLanguage),
        /// the Android call log, Log and Errors reset. Registered builders and the
        /// dataPath/persistentDataPath settings stay.
        /// </summary>
        public static void Reset()
        {
            Engine.ResetAll();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            Random.InitState(Random.DefaultSeed);
            AndroidJavaObject.calls.Clear();
            Log.Clear();
            Errors.Clear();
        }

        /// <summary>Runs one frame of dt seconds (Time.deltaTime = dt * Time.timeScale).</summary>
        public static void Frame(float dt)
        {
            if (Engine.inFrame)
                throw new InvalidOperationException("UnityHost.Frame called from inside a frame");
            Engine.inFrame = true;
            try
            {
                Time.frameCount++;
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                if (!Engine.justLoaded)
                    Time.timeSinceLevelLoad += Time.deltaTime;
                Engine.LoadPendingScene();
                Engine.justLoaded = false; // this is the first frame of a scene loaded since the last one
                Engine.QueueDueDestroys();

                foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                    EnsureStarted(mb);
                Engine.RunTriggers();
                RunMessage("Update");
                Engine.RunCoroutines();
                RunMessage("LateUpdate");
                Engine.RunEndOfFrame();
                Engine.ProcessDestroys();
                Engine.LoadPendingScene();
            }
            finally
            {
                Input.EndFrame();
                Engine.inFrame = false;
            }
        }

        /// <summary>Runs n frames of dt seconds each.</summary>
        public static void Frames(int n, float dt = 1f / 30f)
        {
            for (int i = 0; i < n; i++)
                Frame(dt);
        }

        /// <summary>Every live scene object, active or not (prefab assets excluded), in creation order.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (!go.m_destroyed)
                    list.Add(go);
            return list;
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_destroyed && !mb.m_destroyQueued && mb.m_enabledSent && !mb.m_gameObject.m_destroyQueued;
        }

        private static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.m_started || !Runs(mb))
                return;
            mb.m_started = true;
            Engine.Send(mb, "Start");
        }

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                EnsureStarted(mb);
                if (Runs(mb) && mb.m_started)
                    Engine.Send(mb, message);
            }
        }

        internal static void Report(Exception e)
        {
            AddLog("Exception: " + e, true);
        }

        internal static void AddLog(string line, bool error)
        {
            Log.Add(line);
            if (Log.Count > 2000)
                Log.RemoveRange(0, Log.Count - 2000);
            if (error)
            {
                Errors.Add(line);
                if (Errors.Count > 2000)
                    Errors.RemoveRange(0, Errors.Count - 2000);
                Console.Error.WriteLine(line);
            }
            else if (Echo != null)
                Echo.WriteLine(line);
        }
    }
}
