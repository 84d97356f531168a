// Stand-in for Unity's Canvas, RenderMode, CanvasGroup and RectTransformUtility: a canvas holds its settings and
// draws nothing; screen and rectangle conversions are computed for real from the camera (none for an overlay canvas).
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public float scaleFactor = 1f;
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>Where a world point shows on the screen; with no camera the world point is taken as a screen point.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
        }

        /// <summary>The screen point in the rectangle's local plane; false when the camera's ray misses that plane.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 origin, direction;
            if (cam == null) { origin = new Vector3(screenPoint.x, screenPoint.y, -100f); direction = Vector3.forward; }
            else { Ray ray = cam.ScreenPointToRay(screenPoint); origin = ray.origin; direction = ray.direction; }
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(direction, normal);
            if (Mathf.Abs(denom) < 1E-06f) return false;
            float distance = Vector3.Dot(rect.position - origin, normal) / denom;
            if (distance < 0f) return false;
            localPoint = rect.InverseTransformPoint(origin + direction * distance);
            return true;
        }
    }
}
