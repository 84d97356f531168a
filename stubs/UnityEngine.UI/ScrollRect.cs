// Stand-in for Unity's ScrollRect: a viewport onto a content rect that is moved by setting its anchored position.
// No dragging or inertia runs, and the bounds are not kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;

        protected void UpdateBounds() { }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (content != null) content.anchoredPosition = position;
        }
    }
}
