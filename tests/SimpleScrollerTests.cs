using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class SimpleScrollerTests : SpawnedPlayerTest
{
	// A scene's canvas holds a SimpleScroller; the test places it as the scene would, a mask over taller content.
	[Fact]
	public void TheWheelScrollsContentUnderTheMask_FittingContentStaysUp()
	{
		Scheme(DeveloperSettings.ControlScheme.keyboardAndMouse);
		var mask = Kid<SimpleScroller>(null, "mask");
		((RectTransform)mask.transform).sizeDelta = new Vector2(100, 400);
		RectTransform content = mask.scrollRect = (RectTransform)Kid(mask.transform, "content");
		content.sizeDelta = new Vector2(100, 900);
		Rewired.ReInput.players.GetPlayer(0).SetAxis("Scroll", -1);
		Frames(2);
		Equal(200f, content.anchoredPosition.y, 3);
		Frames(5);
		Equal(500f, content.anchoredPosition.y, 3);
		content.sizeDelta = new Vector2(100, 300);
		Frames(1);
		Equal(0f, content.anchoredPosition.y);
	}
}
