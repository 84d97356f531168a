using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class ScrollerTests : G2Test
{
	[Fact]
	public void AControllerScrollsCellsToTheSelection_ArrowsShowMore()
	{
		Transform canvas = Kid<Canvas>(null, "canvas").transform;
		canvas.localScale = Vector3.one * 0.01f;
		var s = Kid<Scroller>(canvas, "scroller");
		s.cellSize = 100;
		s.scrollRect = (RectTransform)Kid(s.transform, "content");
		(s.minPosition = Kid(s.transform, "min")).localPosition = Vector3.down * 250;
		(s.maxPosition = Kid(s.transform, "max")).localPosition = Vector3.up * 50;
		s.theresMoreUpArrow = Kid<Image>(s.transform, "up");
		s.theresMoreDownArrow = Kid<Image>(s.transform, "down");
		for (int i = 0; i < 5; i++) Kid<Button>(s.scrollRect, "row" + i).transform.localPosition = Vector3.down * 100 * i;
		Scheme(DeveloperSettings.ControlScheme.controller);
		Frames(1);
		False(s.theresMoreUpArrow.enabled);
		True(s.theresMoreDownArrow.enabled);
		UIManager.I().SelectAButton(s.scrollRect.Find("row3"));
		Frames(5);
		Equal(100f, s.scrollRect.anchoredPosition.y, 3);
		True(s.theresMoreUpArrow.enabled);
	}
}
