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
		WearableItem Wear(string name) => (WearableItem)FullItemLibrary.Get().GetItem(name);
		WearableItem hat = Wear("FloppyHat"), boots = Wear("RainBoots"), top = Wear("PajamaTop");
		InventoryManager.I().wornItems.AddRange(new[] { hat, boots, top });
		UIManager.I();
		var strip = SceneObject<UI_WornItems>(s => s.wornItems = List(s, "list", row => Add<Image>(Add<ToolTippableUI>(Add<Button>(row, "btn"), ""), "icon")).uiList);
		GameObject Btn(int i) => strip.wornItems.items[i].transform.Find("btn").gameObject;
		strip.Selected(Btn(2));
		Equal(new[] { hat, boots }, InventoryManager.I().wornItems);
		Same(Btn(1), EventSystem.current.currentSelectedGameObject);
		strip.Selected(Btn(0));
		Equal("Rain Boots", Btn(0).GetComponent<ToolTippableUI>().tooltipMessage);
		Same(Btn(0), EventSystem.current.currentSelectedGameObject);
	}
}
