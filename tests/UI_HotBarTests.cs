/*
 * Checks ten hotbar cells numbered 1 to 9 then 0, with the first cell showing the 3 berries and
 * highlighted yellow. Navigating back wraps the selection to 9, and clicking cell 2 selects it and
 * moves the highlight after a refresh.
 */
using UnityEngine;
using Xunit;

public class UI_HotBarTests : PocketsAndListsTest
{
	[Fact]
	public void CellPerSlot_KeysAndClicksSelect()
	{
		Give(Item("WildBerries"), 3);
		var bar = Get<UI_HotBar>();
		Frames(1);
		var cells = bar.cellsList.GetComponentsInItems<UI_HotbarCell>();
		Assert.Equal((10, "3", "", "1", "0", Color.yellow, Color.white), (cells.Count, cells[0].amount.text, cells[1].amount.text, cells[0].number.text, cells[9].number.text, cells[0].bg.color, cells[1].bg.color));
		Tilt("Navigate Hotbar", -1);
		Assert.Equal(9, Inv.selectedItem);
		Tilt("Navigate Hotbar", 1);
		Click("UIManager/UI/UI_HotBar/cells/2");
		UI_HotBar.RefreshIfInstanced();
		Assert.Equal((2, Color.yellow, Color.white), (Inv.selectedItem, cells[2].bg.color, cells[0].bg.color));
	}
}
