// Stand-in for the Unity engine's scene manager (the engine is a host these machines lack). Scenes
// are not written: loading one removes the objects of the last (all but DontDestroyOnLoad ones) and
// asks the host to build what the new one holds.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_BuildIndex;

        public string name { get { return m_Name ?? ""; } }
        public string path { get { return name; } }
        public int buildIndex { get { return m_BuildIndex; } }
        public bool isLoaded { get { return m_Name != null; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }

        public bool IsValid() { return m_Name != null; }

        public GameObject[] GetRootGameObjects() { return HostLoop.RootObjects.ToArray(); }

        public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Name != b.m_Name; }
        public override bool Equals(object other) { return other is Scene && (Scene)other == this; }
        public override int GetHashCode() { return name.GetHashCode(); }
    }

    public static class SceneManager
    {
        class Pending
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        static readonly List<Pending> s_Pending = new List<Pending>();
        static Scene s_Active = new Scene { m_Name = "Main", m_BuildIndex = 0 };

        // The host builds what a scene holds when it loads (scene name, mode).
        public static Action<string, LoadSceneMode> HostSceneBuilder;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Always 1 in this stub, even after additive loads; Unity counts every loaded scene.
        /// </summary>
        public static int sceneCount { get { return 1; } }

        public static Scene GetActiveScene() { return s_Active; }

        /// <summary>
        /// Always returns true and takes any Scene value; Unity returns false for a scene that is
        /// not loaded.
        /// </summary>
        public static bool SetActiveScene(Scene scene)
        {
            var old = s_Active;
            s_Active = scene;
            if (activeSceneChanged != null) activeSceneChanged(old, scene);
            return true;
        }

        public static Scene GetSceneByName(string name) { return name == s_Active.name ? s_Active : new Scene(); }

        // Loads at the start of the next frame, as Unity does.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            s_Pending.Add(new Pending { Name = sceneName, Mode = mode });
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString(), LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation { allowSceneActivation = true };
            s_Pending.Add(new Pending { Name = sceneName, Mode = mode, Operation = op });
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex.ToString()); }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Fires sceneUnloaded at once and removes no objects; Unity unloads the scene over
            // later frames.
            if (sceneUnloaded != null) sceneUnloaded(new Scene { m_Name = sceneName });
            return new AsyncOperation { isDone = true };
        }

        internal static void LoadPending()
        {
            foreach (var p in s_Pending.ToArray())
            {
                if (p.Operation != null && !p.Operation.allowSceneActivation) continue;
                s_Pending.Remove(p);
                var old = s_Active;
                // The build index is the previous active scene's plus one, not the scene's place
                // in the build settings as in Unity.
                var scene = new Scene { m_Name = p.Name, m_BuildIndex = old.m_BuildIndex + 1 };
                if (p.Mode == LoadSceneMode.Single)
                {
                    HostLoop.UnloadSceneObjects();
                    if (sceneUnloaded != null) sceneUnloaded(old);
                    s_Active = scene;
                }
                if (HostSceneBuilder != null) HostSceneBuilder(p.Name, p.Mode);
                if (p.Operation != null) p.Operation.isDone = true;
                if (sceneLoaded != null) sceneLoaded(scene, p.Mode);
                if (p.Mode == LoadSceneMode.Single && activeSceneChanged != null) activeSceneChanged(old, scene);
            }
        }
    }
}
