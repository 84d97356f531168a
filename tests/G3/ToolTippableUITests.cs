using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ToolTippableUITests : G3Test
{
	public ToolTippableUITests()
	{
		View<UI_Tooltip>(v => (v.box, v.message, v.buttonTexts) = (C<RectTransform>("box", v.transform), C<TMP_Text>("msg", v.transform), new[] { "a", "x", "y", "b" }.Select(n => C<TMP_Text>(n + "/t", v.transform)).ToArray()));
		View<UI_Tooltip_New>(v => (v.box, v.message) = (C<RectTransform>("box", v.transform), Text("msg", v.transform)));
	}

	static ToolTippableUI Selected(int panelType)
	{
		var c = new GameObject("btn", typeof(Button)).AddComponent<ToolTippableUI>();
		(c.tooltipMessage, c.aButton, c.panelType, c.transform.position) = ("Plant it", "plant", panelType, new Vector3(300, 200, 0));
		EventSystem.current.SetSelectedGameObject(c.gameObject);
		Frames(5);
		return c;
	}

	[Fact]
	public void ShowsWhileSelected()
	{
		var c = Selected(0);
		UI_Tooltip tip = UI_Tooltip.instance;
		Assert.Equal("Plant it", tip.message.text);
		Assert.Equal(new[] { true, false, false, false }, tip.buttonTexts.Select(t => t.transform.parent.gameObject.activeSelf));
		Near(c.transform.position, tip.box.position);
		EventSystem.current.SetSelectedGameObject(null);
		Frames(2);
		Assert.True(tip == null);
	}

	[Fact]
	public void TypeTwoIsTheNewTooltip_AnotherTypeReplacesTheOld()
	{
		Selected(2);
		Assert.Equal("Plant it", UI_Tooltip_New.instance.message.text);
		Selected(0);
		UI_Tooltip old = UI_Tooltip.instance;
		Selected(1);
		Assert.True(old == null && UI_Tooltip.instance.version == 1);
	}
}
