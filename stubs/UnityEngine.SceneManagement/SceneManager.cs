// Stand-in for Unity's SceneManager, Scene and LoadSceneMode: scene contents are not written, so loading a scene
// adds nothing. As in Unity the load happens at the start of the next frame (EngineLoop.Step): a Single load
// destroys every object that DontDestroyOnLoad does not keep and makes the scene the active one; then sceneLoaded
// is raised. The first scene has no name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name ?? ""; } }
    }

    public static class SceneManager
    {
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static Scene s_Active = new Scene("");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_Pending.Add((sceneName, mode, op));
            return op;
        }

        /// <summary>Run by the frame loop at the start of a frame: carries out the loads asked for before it.</summary>
        internal static void LoadPending()
        {
            var loads = s_Pending.ToList();
            s_Pending.Clear();
            foreach (var (name, mode, op) in loads)
            {
                var scene = new Scene(name);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in EngineLoop.GameObjects.Where(g => g.transform.parent == null && !g.m_DontDestroyOnLoad).ToList())
                        go.DestroyNow();
                    s_Active = scene;
                }
                op.Finish();
                sceneLoaded?.Invoke(scene, mode);
            }
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Active = new Scene("");
        }
    }
}

namespace UnityEngine
{
    /// <summary>A scene load under way; a coroutine that yields it resumes once it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal AsyncOperation() { }

        internal void Finish() { isDone = true; }
    }
}
