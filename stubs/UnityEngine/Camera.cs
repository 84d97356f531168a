// Stand-in for Unity's Camera: renders nothing, but its screen, viewport and world conversions are computed for
// real from its transform, fieldOfView (or orthographicSize) and the Screen's size (or its target texture's).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.GameObjects)
                {
                    if (!go.CompareTag("MainCamera") || !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components)
                        if (c is Camera cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        internal int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        internal int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        float Aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        /// <summary>Half the view's height at distance one (perspective) or in world units (orthographic).</summary>
        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public void Render() { }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z), w = h * Aspect;
            float nx = w != 0f ? local.x / w : 0f, ny = h != 0f ? local.y / h : 0f;
            return new Vector3((nx + 1f) * 0.5f * pixelWidth, (ny + 1f) * 0.5f * pixelHeight, local.z);
        }

        /// <summary>The screen point's z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z), w = h * Aspect;
            float nx = pixelWidth > 0 ? position.x / pixelWidth * 2f - 1f : 0f;
            float ny = pixelHeight > 0 ? position.y / pixelHeight * 2f - 1f : 0f;
            return transform.position + transform.rotation * new Vector3(nx * w, ny * h, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
            Vector3 onNear = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(transform.position, onNear - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
