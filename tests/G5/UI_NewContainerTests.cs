using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_NewContainerTests : G5Test
{
	readonly CollectableItem apple = Item<CollectableItem>("apple"), pear = Item<CollectableItem>("pear");
	readonly List<InventoryCell> p;
	InventoryContainer box;

	public UI_NewContainerTests()
	{
		p = InventoryManager.PlayerInv().itms;
		UI_NewContainer.LocalizeStrings();
		View<UI_NewContainer>("duplicateTile/icon:I duplicateTile/amt_bg/amt:T", r => List(r, "containerlbh", Cell).gameObject.AddComponent<GridLayoutGroup>());
	}

	UI_NewContainer Chest(string uuid = "chest", int size = 6)
	{
		var chest = Item<PlaceableItem>("chest", uuid, ItemTag.container);
		chest.containerSize_str = "3x" + size / 3;
		var tile = new TileStuff.TileObject_Furniture(chest, SceneTag.playerHouse, Vector3.zero, 0);
		box = tile.contents;
		return Open<UI_NewContainer>(c => c.Init(tile));
	}

	[Fact]
	public void Clicks_MoveAndGather_NotKeptItems()
	{
		var key = Item<CollectableItem>("key");
		key.canBeTransferedToOtherInventory = false;
		(p[0].template, p[0].amt, p[1].template, p[1].amt, p[2].template, p[2].amt) = (apple, 5, key, 1, pear, 3);
		var panel = Chest();
		box.itms[0].SetItemAndQuantity(pear, 2);
		box.itms[3].SetItemAndQuantity(pear, 4);
		Click(panel.invRend.lbh, 0);
		Click(panel.containerlbh, 0);
		Later();
		Click(panel.invRend.lbh, 0);
		Later();
		Click(panel.invRend.lbh, 2);
		Click(panel.invRend.lbh, 2);
		Assert.Equal((apple, 9, 0), (box.itms[0].template, UI_DepositTest.heldCell.amt, box.NumberOfThisItem(pear)));
		Press("Cancel");
		Click(panel.invRend.lbh, 1);
		Click(panel.containerlbh, 1);
		Assert.Equal(("Item cannot be moved!", true, 9), (ErrorTip(), box.itms[1].IsEmpty(), InventoryManager.PlayerInv().NumberOfThisItem(pear)));
	}

	[Fact]
	public void Init_QuickAndTransferAll_MoveWhatFits()
	{
		var panel = Chest(size: 3);
		var grid = panel.containerlbh.GetComponent<GridLayoutGroup>();
		Assert.Equal((3, 80f, 3, "chest:", true), (grid.constraintCount, grid.cellSize.x, panel.containerlbh.uiList.items.Length, panel.contName.text, panel.box.activeSelf));
		p[0].SetItemAndQuantity(apple, 5);
		Click(panel.invRend.lbh, 0, true);
		p[1].SetItemAndQuantity(pear, 2);
		box.itms[1].SetItemAndQuantity(pear, 1);
		box.itms[2].SetItemAndQuantity(apple, 1);
		panel.TransferAllToContainer();
		Assert.Equal((5, 3, false), (box.itms[0].amt, box.itms[1].amt, InventoryManager.PlayerInv().HasStuffInside()));
		var junk = Item<CollectableItem>("junk");
		foreach (var cell in p) cell.SetItemAndQuantity(junk, 1);
		Click(panel.containerlbh, 0, true);
		panel.TransferAllToPlayerInventory();
		Assert.Equal("Your pockets are full!", ErrorTip());
		Click(panel.invRend.lbh, 0, true);
		Assert.Equal(("The container is full!", 5, 1), (ErrorTip(), box.itms[0].amt, p[0].amt));
		panel.BeginInstantClose();
		Assert.True(Chest("eaf739b7365bb314c98cec9f9001d0d6").fridge.activeSelf);
	}
}
