/*
 * Scrolls a tall content RectTransform (scrollRect) inside this object's rect, which acts as the
 * mask, using the scroll axis, and only under the keyboard and mouse control scheme. The content's
 * anchored y is kept between 0 and the content height minus the mask height. It is pinned to 0
 * when the content fits.
 */
using Prime31.ZestKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SimpleScroller : MonoBehaviour
{
	public RectTransform scrollRect;
	public Image theresMoreUpArrow;
	public Image theresMoreDownArrow;

	Transform[] children;
	EventSystem es;

	private void Start()
	{
		FetchChildren();
	}

	public void FetchChildren ()
	{
		// Called from Start and available for re-fetching the children when the content changes.
		children = scrollRect.GetComponentsInChildren<Transform>();
	}

	public void KBMouse_Update()
	{
		var moveBy = scrollRect.anchoredPosition;

		if (NoScroll())
		{
			moveBy.y = 0;
			scrollRect.anchoredPosition = moveBy;
			return;
		}

		//scroll wheel
		var sAxis = -ManagerSingleton<InputController>.I().Controller().GetAxis(RewiredConsts.Action.Scroll);
		sAxis *= NumberLibrary.Get().scrollspeed;

		// Example: content 800 high in a 300 mask allows y from 0 to 500; a larger wheel step is
		// clamped to 500.
		moveBy += (Vector2.up * sAxis) * Time.unscaledDeltaTime;
		if (moveBy.y < 0) moveBy.y = 0;
		if (moveBy.y > MaxScroll()) moveBy.y = MaxScroll();
		scrollRect.anchoredPosition = moveBy;
	}

	bool NoScroll()
    {
		return scrollRect.sizeDelta.y <= MaskHeight();
    }

	float MaxScroll()
	{
		return scrollRect.sizeDelta.y - MaskHeight();
	}

	public float MaskHeight()
    {
		// Assumes this component sits on a RectTransform; the cast throws otherwise.
		return ((RectTransform)transform).sizeDelta.y;
    }

    private void Update()
	{
		Arrows();

		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			KBMouse_Update();
			return;
		}
	}

	void Arrows ()
	{
		if (theresMoreDownArrow == null || theresMoreUpArrow == null) return;
	}

	EventSystem ES()
	{
		if (es == null)
			es = FindObjectOfType<EventSystem>();
		return es;
	}
}
