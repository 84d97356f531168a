// Stand-in for ZestKit's manager: its settings, and the runner that ticks the started tweens each frame on a
// hidden DontDestroyOnLoad GameObject (made on first use, made anew after EngineLoop.Reset).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prime31.ZestKit
{
    public static class ZestKit
    {
        // A scene load stops every tween while this is on.
        public static bool removeAllTweensOnLevelLoad = true;
        // While this is on, a tween whose target has been destroyed stops quietly.
        public static bool enableBabysitter;

        internal interface ITickable
        {
            Object target { get; }
            bool Tick();
            void Stop();
        }

        static readonly List<ITickable> s_Tweens = new List<ITickable>();
        static Runner s_Runner;
        static bool s_ListensToSceneLoads;

        internal static void Add(ITickable tween)
        {
            if (s_Runner == null)
            {
                s_Tweens.Clear();
                var go = new GameObject("ZestKit");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<Runner>();
            }
            if (!s_ListensToSceneLoads)
            {
                s_ListensToSceneLoads = true;
                SceneManager.sceneLoaded += (scene, mode) => { if (removeAllTweensOnLevelLoad) StopAll(); };
            }
            if (!s_Tweens.Contains(tween)) s_Tweens.Add(tween);
        }

        static void StopAll()
        {
            foreach (ITickable tween in s_Tweens) tween.Stop();
            s_Tweens.Clear();
        }

        internal class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (ITickable tween in s_Tweens.ToArray())
                {
                    bool orphaned = enableBabysitter && !tween.target;
                    if (orphaned) tween.Stop();
                    if (orphaned || !tween.Tick()) s_Tweens.Remove(tween);
                }
            }
        }
    }
}
