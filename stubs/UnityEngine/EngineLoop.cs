// Stand-in for Unity's player loop, driven from outside the game: host/ and the tests call Step to run
// one frame: the scene loads asked for, Start for new scripts, FixedUpdate, Update, coroutines, LateUpdate,
// end-of-frame coroutines, then the objects destroyed during the frame go and the frame's key presses end.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Object> Assets = new List<Object>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> s_Destroys = new List<(Object, float)>();
        static float s_FixedTime;
        internal const float FixedDeltaTime = 0.02f;

        public static void Step(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            SceneManagement.SceneManager.LoadPending();

            List<MonoBehaviour> starting;
            while ((starting = Behaviours.Where(b => b.m_Running && !b.m_Started).ToList()).Count > 0)
                foreach (MonoBehaviour b in starting)
                    if (b.m_Running && !b.m_Started) { b.m_Started = true; b.Send("Start"); }

            for (s_FixedTime += Time.deltaTime; s_FixedTime >= FixedDeltaTime; s_FixedTime -= FixedDeltaTime) Send("FixedUpdate");
            Send("Update");
            RunCoroutines(false);
            Send("LateUpdate");
            RunCoroutines(true);

            List<(Object obj, float at)> due;
            while ((due = s_Destroys.Where(d => d.at <= Time.time).ToList()).Count > 0)
                foreach (var d in due) { s_Destroys.Remove(d); d.obj.DestroyNow(); }
            Input.EndFrame();
        }

        /// <summary>Starts the player as Unity does before its first scene: runs the game's static methods marked
        /// [RuntimeInitializeOnLoadMethod] (host/ and tests call this).</summary>
        public static void StartPlayer()
        {
            try { System.Reflection.Assembly.Load("Game"); }
            catch (System.IO.IOException) { }
            var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            var game = System.AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => System.Array.Exists(a.GetReferencedAssemblies(), r => r.Name == "Stubs"));
            foreach (var method in game.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(flags)))
                if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) method.Invoke(null, null);
        }

        /// <summary>Empties the scene (running OnDisable and OnDestroy, as quitting does) and sets the clock, input, screen
        /// and scenes back, as a fresh start of the player.</summary>
        public static void Reset()
        {
            // As when the player quits: every object gets its OnDisable and OnDestroy.
            foreach (GameObject go in GameObjects.Where(g => g.transform.m_Parent == null).ToList()) go.DestroyNow();
            foreach (GameObject go in GameObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            GameObjects.Clear();
            // Nothing made or read in the run outlives it: a static cache still holding an asset finds it destroyed.
            foreach (Object asset in Assets) asset.m_Destroyed = true;
            AssetLoader.Forget();
            Assets.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            s_Destroys.Clear();
            s_FixedTime = 0f;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Reset();
            Screen.Reset();
            QualitySettings.Reset();
            SceneManagement.SceneManager.Reset();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours.ToList())
                if (b.m_Running && b.m_Started) b.Send(message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToList())
                if (c.Ready(endOfFrame) && !c.Advance()) Coroutines.Remove(c);
        }

        internal static Coroutine Start(Coroutine routine)
        {
            Coroutines.Add(routine);
            if (!routine.Advance()) Coroutines.Remove(routine);
            return routine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine only)
        {
            foreach (Coroutine c in Coroutines.Where(c => c.m_Owner == owner && (only == null || c == only)).ToList())
            {
                c.m_Done = true;
                Coroutines.Remove(c);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at) { s_Destroys.Add((obj, at)); }
    }
}
