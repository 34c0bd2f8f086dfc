// Stand-in for the Unity engine's SceneManager: loading a scene by name makes a new empty scene (the
// objects not kept by DontDestroyOnLoad are destroyed) at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Scene s_active = new Scene("Main", 0);
        static Scene? s_pending;
        static AsyncOperation s_pendingOp;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount { get { return 1; } }
        public static Scene GetActiveScene() { return s_active; }
        public static Scene GetSceneByName(string name) { return s_active.name == name ? s_active : default(Scene); }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        /// <summary>
        /// Here and in LoadSceneAsync below, mode is ignored: an Additive load still replaces the
        /// scene, where Unity keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(new Scene(sceneName, -1)); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(new Scene(sceneName, -1)); }
        /// <summary>
        /// Names the scene "Scene" plus the index, where Unity uses the scene's name from build
        /// settings.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(new Scene("Scene" + sceneBuildIndex, sceneBuildIndex)); }

        static AsyncOperation Queue(Scene scene)
        {
            s_pending = scene;
            s_pendingOp = new AsyncOperation { isDone = false };
            return s_pendingOp;
        }

        /// <summary>Called by FrameLoop at the end of a frame.</summary>
        internal static void LoadPending()
        {
            if (s_pending == null) return;
            Scene scene = s_pending.Value;
            AsyncOperation op = s_pendingOp;
            s_pending = null;
            foreach (var go in GameObject.SceneRoots())
                if (!go.m_dontDestroy) Object.DestroyNow(go);
            s_active = scene;
            Time.LevelLoaded();
            op.isDone = true;
            foreach (var mb in FrameLoop.Behaviours())
                if (!mb.m_destroyed) mb.CallMessage("OnLevelWasLoaded", scene.buildIndex);
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }

    public enum LoadSceneMode { Single, Additive }
}
