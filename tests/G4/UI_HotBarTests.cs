using UnityEngine;
using Xunit;

public class UI_HotBarTests : G4Test
{
	[Fact]
	public void CellPerSlot_KeysAndClicksSelect()
	{
		Libraries();
		Give(Thing("apple"), 3);
		var bar = Open<UI_HotBar>(p =>
		{
			Wire(Add<UI_HotbarCell>(p.cellsList = Add<UI_List>(p, "cells"), "cell"));
			p.cellsList.sourceItem = p.cellsList.transform.GetChild(0).gameObject;
			p.inventoryNumbers = new[] { 1 };
		});
		Frames(1);
		var cells = bar.cellsList.GetComponentsInItems<UI_HotbarCell>();
		Assert.Equal((10, "3", "", "1", "", Color.yellow, Color.white), (cells.Count, cells[0].amount.text, cells[1].amount.text, cells[0].number.text, cells[1].number.text, cells[0].bg.color, cells[1].bg.color));
		Press("Navigate Hotbar", -1);
		Assert.Equal(9, Inv.selectedItem);
		Press("Navigate Hotbar", 1);
		bar.ClickedHotbarItem(2);
		UI_HotBar.RefreshIfInstanced();
		Assert.Equal((2, Color.yellow), (Inv.selectedItem, cells[2].bg.color));
	}
}
