// Stand-in for Unity's Coroutine and yield instructions: a routine stepped by the frame loop (EngineLoop), with
// nested IEnumerators and Coroutines run to their end before the routine goes on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_WaitStart;
        int m_WaitFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        /// <summary>Whether the yielded instruction lets the routine go on now; nothing resumes in the frame it yielded.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (m_Done) return false;
            if (m_Wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || m_WaitFrame == Time.frameCount) return false;
            switch (m_Wait)
            {
                case WaitForSeconds w: return Time.time - m_WaitStart >= w.m_Seconds;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        /// <summary>Runs the routine up to its next yield; false when it has ended.</summary>
        internal bool Advance()
        {
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; m_Stack.Clear(); break; }
                if (!more) { m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                if (y is Coroutine c && c.m_Done) continue;
                m_Wait = y;
                m_WaitStart = Time.time;
                m_WaitFrame = Time.frameCount;
                return true;
            }
            m_Done = true;
            return false;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Run as a nested routine: it yields a frame while keepWaiting holds.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        float m_Until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                // The deadline is counted on Time.unscaledTime, the frame clock that
                // EngineLoop.Step advances, so it moves only between frames; Unity's
                // WaitForSecondsRealtime reads Time.realtimeSinceStartup, which also moves during
                // a frame.
                if (m_Until < 0f) m_Until = Time.unscaledTime + waitTime;
                if (Time.unscaledTime < m_Until) return true;
                m_Until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }
}
