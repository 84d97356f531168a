/*
 * Sizes and positions a scrollbar handle to mirror one of three scroller types. It picks the first
 * one assigned, checking scroller, then simpleScroller, then simpleScroller2. Each frame it hides
 * the bar and background images when the content fits. Otherwise it sets the handle height from
 * the visible-to-total ratio and sets its offset from the content's anchored y. Under keyboard and
 * mouse, with mouseDraggable set, pressing on the handle starts a drag. The handle's fractional
 * travel is then sent to simpleScroller2 until the pointer is released.
 */
using Prime31.ZestKit;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomScrollbar : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public Scroller scroller;
	public SimpleScroller simpleScroller;
    public SimpleScroller2 simpleScroller2;
	public RectTransform bar;
	public RectTransform bg;
	/// <summary>
	/// Caches the current visibility so the Image components are toggled only when it changes, not
	/// every frame.
	/// </summary>
	bool enabledd = true;

    public bool mouseDraggable = false;
    public Color barDragColor;
    Color barStartColor;
    Canvas canvas;
    Camera canvasCam;
    bool draggingBar = false;
    /// <summary>
    /// Local y of the grab point below the handle's top, kept so the handle does not jump to the
    /// cursor during a drag.
    /// </summary>
    float barTopOffset;

    private void Awake()
    {
        canvas = transform.root.GetComponent<Canvas>();
        barStartColor = bar.GetComponent<Image>().color;
    }

    private void Update()
	{
		if (scroller)
		{ Update_Scroller(); }
		else if (simpleScroller)
		{
			Update_SimpleScroller();
		}
		else
		{
            Update_SimpleScroller2();
        }
	}

	void Update_Scroller()
	{
		bool disableMe = scroller.totalRows <= scroller.rowsOnScreen;
		if (enabledd != !disableMe)
		{
			bar.GetComponent<Image>().enabled = !disableMe;
			bg.GetComponent<Image>().enabled = !disableMe;
			enabledd = !disableMe;
		}

		//If all rows fit on screen, we don't need to show a scrollbar
		if (disableMe) return;

		//bar size based on show
		var showRatio = scroller.HeightOfScrollView() / scroller.HeightOfScrollRect();
		var newSizeY = bg.sizeDelta.y * showRatio;
        bar.sizeDelta = new Vector2(bar.sizeDelta.x, newSizeY);

        //bar pos based on scrolled amt
        var scrollAmt = scroller.scrollRect.anchoredPosition.y / scroller.HeightOfScrollRect();
        var newPosY = bg.sizeDelta.y * scrollAmt;
        newPosY = -newPosY;
        // Content scrolled below its start gives a positive value, which is clamped so the handle
        // stays at the top. Example: anchored y 100 of 500 on a 400 background gives -80, and the
        // handle is placed at y 80.
        if (newPosY > 0) newPosY = 0;

        bar.anchoredPosition = new Vector2(bar.anchoredPosition.x, -newPosY);
    }

	void Update_SimpleScroller()
	{
        bool disableMe = simpleScroller.MaskHeight() > simpleScroller.scrollRect.sizeDelta.y; 
        if (enabledd != !disableMe)
        {
            bar.GetComponent<Image>().enabled = !disableMe;
            bg.GetComponent<Image>().enabled = !disableMe;
            enabledd = !disableMe;
        }

        //If the mask is taller than the content, we don't need to show a scrollbar
        if (disableMe) return;

        //bar size based on show
        var showRatio = simpleScroller.MaskHeight() / simpleScroller.scrollRect.sizeDelta.y;
        var newSizeY = bg.sizeDelta.y * showRatio;
        bar.sizeDelta = new Vector2(bar.sizeDelta.x, newSizeY);

        //bar pos based on scrolled amt
        var scrollAmt = simpleScroller.scrollRect.anchoredPosition.y / simpleScroller.scrollRect.sizeDelta.y;
        var newPosY = bg.sizeDelta.y * scrollAmt;
        newPosY = -newPosY;
        if (newPosY > 0) newPosY = 0;

        bar.anchoredPosition = new Vector2(bar.anchoredPosition.x, -newPosY);
    }

    void Update_SimpleScroller2()
    {
        // Here a disabled simpleScroller2 also hides the bar, even when its content would scroll.
        bool disableMe = simpleScroller2.MaskHeight() > simpleScroller2.scrollRect.rect.height;
        if (!disableMe && !simpleScroller2.enabled)
            disableMe = true;
        if (enabledd != !disableMe)
        {
            bar.GetComponent<Image>().enabled = !disableMe;
            bg.GetComponent<Image>().enabled = !disableMe;
            enabledd = !disableMe;
        }

        //If the mask is taller than the content, we don't need to show a scrollbar
        if (disableMe) return;

        //bar size based on show
        var showRatio = simpleScroller2.MaskHeight() / simpleScroller2.scrollRect.rect.height;
        var newSizeY = bg.rect.height * showRatio;
        bar.sizeDelta = new Vector2(bar.sizeDelta.x, newSizeY);

        //bar pos based on scrolled amt
        var scrollAmt = simpleScroller2.scrollRect.anchoredPosition.y / simpleScroller2.scrollRect.rect.height; 
        var newPosY = bg.rect.height * scrollAmt;
        newPosY = -newPosY;
        if (newPosY > 0) newPosY = 0;

        // Unlike the other two modes, the negative offset is applied as is, so the handle moves
        // downward from the top of the background.
        bar.anchoredPosition = new Vector2(bar.anchoredPosition.x, newPosY);
        // Trims the handle so it cannot hang past the background's bottom. Example: with a 400
        // background and the handle at -350, dist is 50, so a 120 handle shrinks to 50.
        var dist = bg.rect.height + bar.anchoredPosition.y;
        if (bar.rect.height > dist)
            bar.sizeDelta = new Vector2(bar.sizeDelta.x, dist);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (canvas == null)
        {
            return;
        }

        if (!mouseDraggable)
            return;

        if (MetaManager.I().ControlScheme() != DeveloperSettings.ControlScheme.keyboardAndMouse)
        {
            return;
        }

        // For Screen Space Overlay the camera stays unassigned, which is the null the conversion
        // below expects for overlay canvases.
        switch (canvas.renderMode)
        {
            case RenderMode.ScreenSpaceCamera:
            case RenderMode.WorldSpace:
                canvasCam = canvas.worldCamera;
                break;
        }

        Vector2 offset;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(bar, eventData.position, canvasCam, out offset);

        float maxWidth = bar.rect.width / 2;
        // The hit test assumes the handle's pivot is centered horizontally and at its top. It
        // accepts points within half the width either side and up to one handle height below the
        // pivot.
        if (Mathf.Abs(offset.x) <= maxWidth)
        {
            if (offset.y >= -bar.rect.height && offset.y <= 0)
            {
                draggingBar = true;
                barTopOffset = offset.y;
                bar.GetComponent<Image>().color = barDragColor;
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (canvas == null)
        {
            return;
        }

        if (!draggingBar)
            return;
        if (!mouseDraggable)
            return;
        if (MetaManager.I().ControlScheme() != DeveloperSettings.ControlScheme.keyboardAndMouse)
        {
            return;
        }

        Vector2 offset;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(bg, eventData.position, canvasCam, out offset);
        // Converts the pointer to a fraction of the handle's travel range. Example: background
        // 400, handle 100, pointer at -150, grabbed at -20 gives 130 / 300 ≈ 0.43.
        var newBarPos = -(offset.y - barTopOffset) / (bg.rect.height - bar.rect.height);

        if (simpleScroller2)
        {
            simpleScroller2.Scrollbar_Scroll(newBarPos);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (draggingBar)
        {
            // The drag colour is only reverted when a drag actually began, so plain releases leave
            // the colour alone.
            bar.GetComponent<Image>().color = barStartColor;
        }
        draggingBar = false;
    }
}
