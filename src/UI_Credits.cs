using UnityEngine;

/// <summary>
/// The credits: they scroll up at scrollSpeed (units a second) and the panel closes at their end or on cancel.
/// </summary>
public class UI_Credits : UI_Panel
{
	public RectTransform scroll;
	public float scrollSpeed = 60f;
	public float endY = 5000f;

	void Update()
	{
		if (closing)
		{
			return;
		}
		scroll.anchoredPosition += Vector2.up * scrollSpeed * Time.unscaledDeltaTime;
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		if (scroll.anchoredPosition.y >= endY || input.CancelBtn(player))
		{
			BeginClose();
		}
	}
}
