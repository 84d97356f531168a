using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CustomScrollbarTests : G0Test
{
	RectTransform content;
	Image bar, bg;

	CustomScrollbar Bar(bool draggable = false)
	{
		var canvas = new GameObject("canvas", typeof(RectTransform), typeof(Canvas));
		canvas.SetActive(false);
		var sb = Add<CustomScrollbar>(canvas.transform, "scrollbar");
		(sb.bg, sb.bar, sb.mouseDraggable) = ((bg = Add<Image>(sb, "bg")).rectTransform, (bar = Add<Image>(sb, "bg/bar")).rectTransform, draggable);
		(sb.bg.sizeDelta, sb.bar.sizeDelta, sb.barDragColor) = (new Vector2(20, 400), new Vector2(20, 100), Color.red);
		var mask = sb.simpleScroller2 = Add<SimpleScroller2>(canvas.transform, "mask");
		mask.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		(content = mask.scrollRect = Add<RectTransform>(mask, "content")).sizeDelta = new Vector2(100, 400);
		canvas.SetActive(true);
		return sb;
	}

	[Fact]
	public void BarShowsVisibleShareWhereScrolled()
	{
		var sb = Bar();
		content.anchoredPosition = new Vector2(0, 150);
		Frames(1);
		Assert.Equal((100f, -150f), (sb.bar.sizeDelta.y, sb.bar.anchoredPosition.y));
		content.anchoredPosition = new Vector2(0, 350);
		Frames(1);
		Assert.Equal((50f, -350f), (sb.bar.sizeDelta.y, sb.bar.anchoredPosition.y));
		content.sizeDelta = new Vector2(100, 80);
		Frames(1);
		Assert.False(bar.enabled || bg.enabled);
	}

	[Fact]
	public void MouseDragScrolls()
	{
		MetaManager.I().UserPrefs().controlMode = 1;
		var sb = Bar(true);
		Color start = bar.color;
		sb.OnPointerDown(new PointerEventData(null) { position = new Vector2(0, 20) });
		Assert.Equal(Color.red, bar.color);
		sb.OnDrag(new PointerEventData(null) { position = new Vector2(0, -130) });
		sb.OnPointerUp(null);
		Assert.Equal((150f, start), (content.anchoredPosition.y, bar.color));
	}
}
