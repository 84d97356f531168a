/*
 * Exercises the container panel opened by using a chest placed in the player's house. The
 * constructor places the chest, keeps its contents, uses it and takes the open panel, so each test
 * starts with both the pockets and the chest on screen. Clicks go through invRend.lbh for the
 * pockets and containerlbh for the chest. Cancel is checked to put a held stack back rather than
 * close.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

public class UI_NewContainerTests : OobletsAndFurnitureTest
{
	readonly CollectableItem berries, mushroom;
	readonly List<InventoryCell> p;
	readonly InventoryContainer box;
	readonly UI_NewContainer panel;

	public UI_NewContainerTests()
	{
		Playing();
		(berries, mushroom, p) = (Item("WildBerries"), Item("WildMushroom"), InventoryManager.PlayerInv().itms);
		var chest = Placed("Chest", SceneTag.playerHouse);
		box = chest.contents;
		Use(chest.interactor);
		panel = UI_NewContainer.instance;
	}

	static void Later() => Frames(5);

	[Fact]
	public void Clicks_MoveSwapAndGather_CancelPutsBack()
	{
		(p[0].template, p[0].amt, p[2].template, p[2].amt) = (berries, 5, mushroom, 3);
		box.itms[0].SetItemAndQuantity(mushroom, 2);
		box.itms[3].SetItemAndQuantity(mushroom, 4);
		// The berries go into chest cell 0 and swap out its 2 mushrooms, which land in pocket 0.
		// The double click on pocket 2 then gathers every mushroom, 3 + 2 + 4 = 9, leaving the
		// chest with none.
		Click(panel.invRend.lbh, 0);
		Click(panel.containerlbh, 0);
		Later();
		Click(panel.invRend.lbh, 0);
		Later();
		Click(panel.invRend.lbh, 2);
		Click(panel.invRend.lbh, 2);
		Assert.Equal((berries, 9, 0, true), (box.itms[0].template, UI_DepositTest.heldCell.amt, box.NumberOfThisItem(mushroom), panel.duplicateTile.activeSelf));
		// With a stack held, Cancel returns all 9 to the pockets and leaves the panel open.
		Press("Cancel");
		Assert.Equal((9, false), (InventoryManager.PlayerInv().NumberOfThisItem(mushroom), panel.closing));
	}

	[Fact]
	public void Init_QuickAndTransferAll_MoveWhatFits()
	{
		var grid = panel.containerlbh.GetComponent<GridLayoutGroup>();
		// The chest grid is 4 columns of 80-wide cells, 12 in all, and shows the box art, not the
		// fridge.
		Assert.Equal((4, 80f, 12, "Chest:", true, false), (grid.constraintCount, grid.cellSize.x, panel.containerlbh.uiList.items.Length, panel.contName.text, panel.box.activeSelf, panel.fridge.activeSelf));
		p[0].SetItemAndQuantity(berries, 5);
		// A right click on the pocket cell moves its 5 berries straight into chest cell 0.
		Click(panel.invRend.lbh, 0, true);
		p[1].SetItemAndQuantity(mushroom, 2);
		box.itms[1].SetItemAndQuantity(mushroom, 1);
		// putAll tops chest cell 1 up from 1 to 3 mushrooms and empties the pockets.
		Tap("UIManager/UI/UI_NewContainer/inventory/putAll");
		Assert.Equal((5, 3, false), (box.itms[0].amt, box.itms[1].amt, InventoryManager.PlayerInv().HasStuffInside()));
		var stone = Item("stone");
		foreach (var cell in p) cell.SetItemAndQuantity(stone, 1);
		Tap("UIManager/UI/UI_NewContainer/container/takeAll");
		// With every pocket holding stone, takeAll moves nothing and chest cell 0 keeps its 5.
		Assert.Equal(("Your pockets are full!", 5), (ErrorTip(), box.itms[0].amt));
	}
}
