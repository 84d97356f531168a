using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Scrolls a list (scrollRect, the content) up and down inside this object's mask: to where the scrollbar says, with
/// the mouse wheel, and so that the selected control inside the list stays in view.
/// </summary>
public class SimpleScroller2 : MonoBehaviour
{
	public RectTransform scrollRect;
	/// <summary>
	/// How fast the list follows the selection (fraction of the way a second, unscaled).
	/// </summary>
	public float followSpeed = 10f;

	RectTransform Mask()
	{
		return transform as RectTransform;
	}

	public float MaskHeight()
	{
		return Mask().rect.height;
	}

	float MaxScroll()
	{
		return Mathf.Max(0f, scrollRect.rect.height - MaskHeight());
	}

	/// <summary>
	/// Scrolls to position (0 top, 1 bottom).
	/// </summary>
	public void Scrollbar_Scroll(float position)
	{
		SetScroll(Mathf.Clamp01(position) * MaxScroll());
	}

	void SetScroll(float y)
	{
		scrollRect.anchoredPosition = new Vector2(scrollRect.anchoredPosition.x, Mathf.Clamp(y, 0f, MaxScroll()));
	}

	/// <summary>
	/// -1 when r lies within the mask grown by padding above and below, 0 when it sticks out above, 1 when below.
	/// </summary>
	public int IsOutsideBounds(RectTransform r, float padding)
	{
		return IsOutsideBounds(r, padding, padding);
	}

	/// <summary>
	/// -1 when r lies within the mask (grown by upperPadding above and lowerPadding below), 0 when it sticks out above,
	/// 1 when below.
	/// </summary>
	public int IsOutsideBounds(RectTransform r, float upperPadding = 0f, float lowerPadding = 0f)
	{
		float over = Over(r, upperPadding);
		if (over > 0f)
		{
			return 0;
		}
		float under = Under(r, lowerPadding);
		if (under > 0f)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// How far r's top is above the mask's padded top, in world units.
	/// </summary>
	float Over(RectTransform r, float padding)
	{
		float maskTop = Mask().TransformPoint(new Vector3(0f, Mask().rect.yMax + padding, 0f)).y;
		return r.TransformPoint(new Vector3(0f, r.rect.yMax, 0f)).y - maskTop;
	}

	float Under(RectTransform r, float padding)
	{
		float maskBottom = Mask().TransformPoint(new Vector3(0f, Mask().rect.yMin - padding, 0f)).y;
		return maskBottom - r.TransformPoint(new Vector3(0f, r.rect.yMin, 0f)).y;
	}

	void Update()
	{
		if (scrollRect == null || EventSystem.current == null)
		{
			return;
		}
		// With keyboard and mouse the wheel scrolls, as it does the other scrollers.
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		float wheel = input.ScrollAxis(player);
		if (wheel != 0f && MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			SetScroll(scrollRect.anchoredPosition.y - wheel * NumberLibrary.Get().scrollspeed * Time.unscaledDeltaTime);
		}
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		RectTransform target = selected != null ? selected.transform as RectTransform : null;
		if (target == null || !target.IsChildOf(scrollRect))
		{
			return;
		}
		// World units over the mask's height in its own units gives the scale between the two.
		float scale = Mask().lossyScale.y != 0f ? Mask().lossyScale.y : 1f;
		float over = Over(target, 0f) / scale;
		float under = Under(target, 0f) / scale;
		float y = scrollRect.anchoredPosition.y;
		if (over > 0f)
		{
			SetScroll(Mathf.Lerp(y, y - over, Mathf.Clamp01(followSpeed * Time.unscaledDeltaTime)));
		}
		else if (under > 0f)
		{
			SetScroll(Mathf.Lerp(y, y + under, Mathf.Clamp01(followSpeed * Time.unscaledDeltaTime)));
		}
	}
}
