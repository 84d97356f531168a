// Stand-in for ZestKit's ZK...To extension methods: each makes a tween of one property of the engine object it is
// called on (Transform, RectTransform, CanvasGroup, Material, Light, AudioSource); start() sets it going.
using UnityEngine;

namespace Prime31.ZestKit
{
    public static class ZestKitExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return Vector3.LerpUnclamped(a, b, t); }
        static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a + (b - a) * t; }
        static float Lerp(float a, float b, float t) { return Mathf.LerpUnclamped(a, b, t); }
        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// duration has no default here; ZestKit's extensions default it to 0.3 seconds.
        /// </summary>
        public static ITween<Vector3> ZKpositionTo(this Transform self, Vector3 to, float duration)
        {
            return new PropertyTween<Vector3>(self, () => self.position, v => self.position = v, Lerp, to, duration);
        }

        public static ITween<Vector3> ZKlocalPositionTo(this Transform self, Vector3 to, float duration)
        {
            return new PropertyTween<Vector3>(self, () => self.localPosition, v => self.localPosition = v, Lerp, to, duration);
        }

        public static ITween<Vector3> ZKlocalScaleTo(this Transform self, Vector3 to, float duration)
        {
            return new PropertyTween<Vector3>(self, () => self.localScale, v => self.localScale = v, Lerp, to, duration);
        }

        public static ITween<Vector3> ZKlocalEulersTo(this Transform self, Vector3 to, float duration)
        {
            return new PropertyTween<Vector3>(self, () => self.localEulerAngles, v => self.localEulerAngles = v, Lerp, to, duration);
        }

        public static ITween<Vector2> ZKanchoredPositionTo(this RectTransform self, Vector2 to, float duration)
        {
            return new PropertyTween<Vector2>(self, () => self.anchoredPosition, v => self.anchoredPosition = v, Lerp, to, duration);
        }

        public static ITween<float> ZKalphaTo(this CanvasGroup self, float to, float duration)
        {
            return new PropertyTween<float>(self, () => self.alpha, v => self.alpha = v, Lerp, to, duration);
        }

        /// <summary>
        /// propertyName must be passed here; ZestKit defaults it to _Color.
        /// </summary>
        public static ITween<Color> ZKcolorTo(this Material self, Color to, float duration, string propertyName)
        {
            return new PropertyTween<Color>(self, () => self.GetColor(propertyName), v => self.SetColor(propertyName, v), Lerp, to, duration);
        }

        public static ITween<Color> ZKcolorTo(this Light self, Color to, float duration)
        {
            return new PropertyTween<Color>(self, () => self.color, v => self.color = v, Lerp, to, duration);
        }

        public static ITween<float> ZKvolumeTo(this AudioSource self, float to, float duration)
        {
            return new PropertyTween<float>(self, () => self.volume, v => self.volume = v, Lerp, to, duration);
        }
    }
}
