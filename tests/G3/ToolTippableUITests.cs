using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ToolTippableUITests : G3Test
{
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
