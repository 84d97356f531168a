using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class UI_WornItemsTests : G7Legacy
{
	[Fact]
	public void ShowsWornItems_AClickTakesOneOff()
	{
		WearableItem hat = Wear("hat", WearableType.hat), boots = Wear("boots", WearableType.boots), scarf = Wear("scarf", WearableType.hat);
		InventoryManager.I().wornItems.AddRange(new[] { hat, boots, scarf });
		UIManager.I();
		var strip = Make<UI_WornItems>(s => s.wornItems = List(s, "list", row => Add<Image>(Add<ToolTippableUI>(Add<Button>(row, "btn"), ""), "icon")).uiList);
		GameObject Btn(int i) => strip.wornItems.items[i].transform.Find("btn").gameObject;
		strip.Selected(Btn(2));
		Equal(new[] { hat, boots }, InventoryManager.I().wornItems);
		Same(Btn(1), EventSystem.current.currentSelectedGameObject);
		strip.Selected(Btn(0));
		Equal("boots", Btn(0).GetComponent<ToolTippableUI>().tooltipMessage);
		Same(Btn(0), EventSystem.current.currentSelectedGameObject);
	}
}
