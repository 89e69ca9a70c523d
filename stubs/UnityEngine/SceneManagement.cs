// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene): scenes are built by the host's registered builders (Unity is not rebuilt; see README).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of the current frame, as Unity does (called between frames, at the
        /// start of the next UnityHost.Frame): every object not kept by DontDestroyOnLoad is destroyed and
        /// the host's builder for the name runs (Awake/OnEnable of its objects after the builder returns).
        /// An unregistered name logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
