// Stand-in for ZestKit's easing: the ease types the game names (and their In/Out/InOut kin) with the usual
// easing formulas, mapping a time fraction 0..1 to a progress fraction (Back overshoots).
using System;

namespace Prime31.ZestKit
{
    /// <summary>
    /// Holds only these ten types; ZestKit's EaseType also has cubic, quart, elastic, bounce and
    /// other curves.
    /// </summary>
    public enum EaseType
    {
        Linear,
        QuadIn,
        QuadOut,
        QuadInOut,
        SineIn,
        SineOut,
        SineInOut,
        BackIn,
        BackOut,
        BackInOut
    }

    public static class EaseHelper
    {
        const float Back = 1.70158f;
        const float BackInOutS = Back * 1.525f;

        public static float ease(EaseType easeType, float t)
        {
            switch (easeType)
            {
                case EaseType.QuadIn: return t * t;
                case EaseType.QuadOut: return t * (2f - t);
                case EaseType.QuadInOut: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case EaseType.SineIn: return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case EaseType.SineOut: return (float)Math.Sin(t * Math.PI / 2.0);
                case EaseType.SineInOut: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case EaseType.BackIn: return t * t * ((Back + 1f) * t - Back);
                case EaseType.BackOut: t -= 1f; return t * t * ((Back + 1f) * t + Back) + 1f;
                case EaseType.BackInOut:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * ((BackInOutS + 1f) * t - BackInOutS);
                    t -= 2f;
                    return 0.5f * (t * t * ((BackInOutS + 1f) * t + BackInOutS) + 2f);
                default: return t;
            }
        }
    }
}
