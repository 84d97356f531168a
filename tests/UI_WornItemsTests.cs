/*
 * Tests the worn-items strip on the inventory screen. Three worn items fill three rows, and
 * tapping a row's button takes that item off. The list shrinks and UI selection stays on a
 * remaining button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Xunit.Assert;

public class UI_WornItemsTests : SceneObjectTest
{
	[Fact]
	public void ShowsWornItems_AClickTakesOneOff()
	{
		WearableItem Wear(string name) => (WearableItem)FullItemLibrary.Get().GetItem(name);
		WearableItem hat = Wear("FloppyHat"), boots = Wear("RainBoots"), top = Wear("PajamaTop");
		InventoryManager.I().wornItems.AddRange(new[] { hat, boots, top });
		Open<UI_Inventory>().Init();
		UI_List strip = UI_WornItems.instance.wornItems;
		GameObject Btn(int i) => strip.items[i].transform.Find("btn").gameObject;
		Equal(3, strip.items.Length);
		Tap(Btn(2));
		Equal(new[] { hat, boots }, InventoryManager.I().wornItems);
		// Removing the last row moves selection to the new last row, index 1.
		Same(Btn(1), EventSystem.current.currentSelectedGameObject);
		Tap(Btn(0));
		// Tapping row 0 removes the hat, so row 0 now holds the boots and its tooltip shows their
		// display name.
		Equal("Rain Boots", Btn(0).GetComponent<ToolTippableUI>().tooltipMessage);
		Same(Btn(0), EventSystem.current.currentSelectedGameObject);
	}
}
