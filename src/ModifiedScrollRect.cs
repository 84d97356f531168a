/*
 * A ScrollRect that scrolls its content vertically each play-mode frame. It keeps the selected UI
 * object inside the viewport when that object lies under content. The public floats hold the last
 * measured edges and shift, so they can be watched in the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/Modified Scroll Rect", 32)]
[RequireComponent(typeof(RectTransform))]
public class ModifiedScrollRect : ScrollRect
{
    public float horizontalSelectionBuffer;
    public float verticalSelectionBuffer;
    public float selectedTop;
    public float selectedBottom;
    public float viewportTop;
    public float viewportBottom;
    public Vector2 offsetDisplay;

    public void Update()
    {
        if (Application.isPlaying)
        {
            SelectionUpdate();
        }
    }

    public Rect GetWorldRect(RectTransform rectTransform)
    {
        var corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        Vector3 bottomLeft = corners[0];
        // The position is the world bottom-left corner and the size is rect size times lossyScale.
        // Rotation is not taken into account.
        Vector2 size = new Vector2(rectTransform.lossyScale.x * rectTransform.rect.size.x, rectTransform.lossyScale.y * rectTransform.rect.size.y);
        return new Rect((Vector2)bottomLeft, size);
    }

    public void SelectionUpdate()
    {
        if (!IsActive()) return;
        // Bounds are refreshed before measuring, so the content move below starts from the current
        // layout.
        UpdateBounds();
        var selected = EventSystem.current.currentSelectedGameObject;
        if (selected == null) return;
        // Selections outside this list's content leave the scroll position untouched.
        if (!selected.transform.IsChildOf(content)) return;

        var selectedRect = selected.transform as RectTransform;
        var selectedCorners = new Vector3[4];
        selectedRect.GetWorldCorners(selectedCorners);
        var viewportCorners = new Vector3[4];
        viewport.GetWorldCorners(viewportCorners);

        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 1 gives
        // the top edge and index 0 the bottom.
        selectedTop = selectedCorners[1].y;
        selectedBottom = selectedCorners[0].y;
        viewportTop = viewportCorners[1].y;
        viewportBottom = viewportCorners[0].y;

        // The content moves by as much as the selection sticks out above or below the viewport
        // (a world distance, in the viewport's local units), so the selection stays in view.
        float offset = Mathf.Max(0, selectedTop - viewportTop) + Mathf.Min(0, selectedBottom - viewportBottom);
        // Example: a selection top at 5 against a viewport top at 3 gives an offset of 2. With a
        // viewport lossyScale.y of 2 that is a shift of 1 local unit. Subtracting it moves the
        // content down by 1.
        offsetDisplay = new Vector2(0, offset / viewport.lossyScale.y);
        Debug.Log(viewport.anchoredPosition);
        SetContentAnchoredPosition(content.anchoredPosition - offsetDisplay);
        // Run again so ScrollRect's bounds match the content's new position.
        UpdateBounds();
    }
}
