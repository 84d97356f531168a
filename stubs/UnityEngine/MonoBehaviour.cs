// Stand-in for Unity's MonoBehaviour: the game's scripts. Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate,
// OnDisable and OnDestroy are found by name (private included) and run by the frame loop; coroutines run there too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_Running;

        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (s_Messages.TryGetValue((type, name), out MethodInfo method)) return method;
            for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            return s_Messages[(type, name)] = method;
        }

        /// <summary>Sends a lifecycle message; as in Unity, an exception is logged and the loop goes on.</summary>
        internal void Send(string message)
        {
            MethodInfo method = FindMessage(GetType(), message);
            if (method == null) return;
            try
            {
                object result = method.Invoke(this, null);
                // Here, any message whose method returns IEnumerator is started as a coroutine,
                // Awake included. In Unity, Awake cannot act as a coroutine.
                if (result is IEnumerator routine && m_GameObject.activeInHierarchy) StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal override void RefreshState()
        {
            if (m_Destroyed || m_GameObject == null) return;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.Behaviours.Add(this);
                Send("Awake");
            }
            bool run = active && enabled && !m_Destroyed;
            if (run == m_Running) return;
            m_Running = run;
            Send(run ? "OnEnable" : "OnDisable");
            if (!active) EngineLoop.StopCoroutines(this, null);
        }

        internal override void OnDestroyed()
        {
            if (m_Running) { m_Running = false; Send("OnDisable"); }
            EngineLoop.StopCoroutines(this, null);
            if (m_Awoken) Send("OnDestroy");
            EngineLoop.Behaviours.Remove(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.Start(new Coroutine(this, routine));
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCoroutines(this, routine); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in EngineLoop.Coroutines.Where(c => c.m_Owner == this && c.m_Routine == routine).ToList())
                EngineLoop.StopCoroutines(this, c);
        }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null); }
    }
}
