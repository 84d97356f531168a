using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CustomScrollbarTests : ScenePathTest
{
	RectTransform content;
	Image bar, bg;

	// The printer's figurine list and its scrollbar, as the printer opens them; the list as tall as its layout makes it.
	CustomScrollbar Bar(float listHeight)
	{
		new GameObject("printer").AddComponent<ThreeDeePrinter>();
		var printer = UIManager.I().GetPanel<UI_Printer>();
		printer.Init();
		CustomScrollbar sb = printer.scrollbar;
		(bar, bg) = (sb.bar.GetComponent<Image>(), sb.bg.GetComponent<Image>());
		(content = sb.simpleScroller2.scrollRect).sizeDelta = new Vector2(600, listHeight);
		Frames(1);
		return sb;
	}

	[Fact]
	public void BarShowsVisibleShareWhereScrolled()
	{
		var sb = Bar(2000);
		content.anchoredPosition = new Vector2(0, 500);
		Frames(1);
		Assert.Equal((125f, -125f), (sb.bar.sizeDelta.y, sb.bar.anchoredPosition.y));
		content.anchoredPosition = new Vector2(0, 1900);
		Frames(1);
		Assert.Equal((25f, -475f), (sb.bar.sizeDelta.y, sb.bar.anchoredPosition.y));
		content.sizeDelta = new Vector2(600, 300);
		Frames(1);
		Assert.False(bar.enabled || bg.enabled);
	}

	[Fact]
	public void MouseDragScrolls()
	{
		var sb = Bar(2000);
		Color start = bar.color;
		// Presses 10 below the bar's top and drags it 100 further down the track (bg 500, bar 125: 375 of travel).
		System.Func<float, Vector2> below = d => UIManager.I().UICam().WorldToScreenPoint(sb.bar.TransformPoint(new Vector3(0, -d, 0)));
		sb.OnPointerDown(new PointerEventData(null) { position = below(10) });
		Assert.Equal(sb.barDragColor, bar.color);
		sb.OnDrag(new PointerEventData(null) { position = below(110) });
		sb.OnPointerUp(null);
		Assert.Equal(start, bar.color);
		Assert.Equal(400f, content.anchoredPosition.y, 2);
	}
}
