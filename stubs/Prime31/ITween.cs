// Stand-in for ZestKit's tweens: a tween moves one value of a target from where it is at start() to a given end
// over its duration, on the frame loop (ZestKit's runner), after its delay, in scaled or unscaled time.
using System;
using UnityEngine;

namespace Prime31.ZestKit
{
    public interface ITween<T> where T : struct
    {
        ITween<T> setEaseType(EaseType easeType);
        ITween<T> setDelay(float delay);
        ITween<T> setIsTimeScaleIndependent();
        ITween<T> setAnimationCurve(AnimationCurve animationCurve);
        ITween<T> start();
        bool isRunning();
    }

    /// <summary>The one tween class: the extension methods give it how to read, write and interpolate the value.</summary>
    class PropertyTween<T> : ITween<T>, ZestKit.ITickable where T : struct
    {
        readonly UnityEngine.Object m_Target;
        readonly Func<T> m_Get;
        readonly Action<T> m_Set;
        readonly Func<T, T, float, T> m_Lerp;
        readonly T m_To;
        readonly float m_Duration;
        T m_From;
        EaseType m_EaseType = EaseType.Linear;
        AnimationCurve m_Curve;
        float m_Delay;
        bool m_Unscaled;
        float m_Elapsed;
        bool m_Running;

        internal PropertyTween(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T to, float duration)
        {
            m_Target = target; m_Get = get; m_Set = set; m_Lerp = lerp; m_To = to; m_Duration = duration;
        }

        public ITween<T> setEaseType(EaseType easeType) { m_EaseType = easeType; return this; }
        public ITween<T> setDelay(float delay) { m_Delay = delay; return this; }
        public ITween<T> setIsTimeScaleIndependent() { m_Unscaled = true; return this; }
        public ITween<T> setAnimationCurve(AnimationCurve animationCurve) { m_Curve = animationCurve; return this; }

        public ITween<T> start()
        {
            m_From = m_Get();
            m_Elapsed = 0f;
            m_Running = true;
            ZestKit.Add(this);
            return this;
        }

        public bool isRunning() { return m_Running; }

        UnityEngine.Object ZestKit.ITickable.target { get { return m_Target; } }
        void ZestKit.ITickable.Stop() { m_Running = false; }

        /// <summary>Advances by this frame's time; false once the tween has ended (its value then set to the end).</summary>
        bool ZestKit.ITickable.Tick()
        {
            if (!m_Running) return false;
            m_Elapsed += m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = m_Elapsed - m_Delay;
            if (t < 0f) return true;
            bool done = t >= m_Duration;
            float fraction = done || m_Duration <= 0f ? 1f : t / m_Duration;
            float progress = m_Curve != null ? m_Curve.Evaluate(fraction) : EaseHelper.ease(m_EaseType, fraction);
            m_Set(done && m_Curve == null ? m_To : m_Lerp(m_From, m_To, progress));
            if (done) m_Running = false;
            return !done;
        }
    }
}
