/*
 * Drives the journal's inventory page through simulated input and checks both the on-screen text
 * and the cells behind it. The constructor enters play and keeps the player's cell list, so each
 * test seeds cells first and then opens the page with Page(). Clicks pick cells by list index
 * through the Cells and Menu handlers. Later() waits five frames between steps whose effects only
 * land on a later frame.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

public class UI_InventoryTests : OobletsAndFurnitureTest
{
	readonly CollectableItem berries, mushroom;
	readonly InventoryManager inv;
	/// <summary>
	/// The player's own cell list object, so SetItemAndQuantity here changes what the page shows,
	/// and asserts read the live result.
	/// </summary>
	readonly List<InventoryCell> p;

	public UI_InventoryTests()
	{
		Playing();
		(inv, p, berries, mushroom) = (InventoryManager.I(), InventoryManager.PlayerInv().itms, Item("WildBerries"), Item("WildMushroom"));
	}

	/// <summary>
	/// Player 0's Rewired input, used to hold SplitStack down and to push the NavigateTab axis.
	/// </summary>
	static Rewired.Player Pad => Rewired.ReInput.players.GetPlayer(0);

	/// <summary>The journal opened with its key, then its inventory tab.</summary>
	static UI_Inventory Page()
	{
		Press("Grumboire");
		// Three frames let the journal open before its inventory tab is clicked.
		Frames(3);
		Click("UIManager/UI/UI_GrumboireModal/tabs/inventory");
		return UI_Inventory.instance;
	}

	static ListBehaviourHandler Cells => UI_Inventory.instance.invRend.lbh;

	static ListBehaviourHandler Menu => UI_ContextMenu.instance.lbh;

	static void Later() => Frames(5);

	[Fact]
	public void Init_ShowsPurseLevelAndTokens()
	{
		(inv.money, inv.playerXP) = (1, 42.4f);
		inv.clubhouseTokenInventory.Add(Item("ClubhouseToken3"), 3, false);
		var page = Page();
		Assert.Equal(("1 Gummy", "0 Wishies", "42/100 xp"), (page.moneyText.text, page.zowiesText.text, page.xpText_total.text));
		var token = Assert.Single(page.clubhouseTokens_list.uiList.items);
		Assert.True(token.GetComponent<Image>().color == page.chColors[2] && page.tinstleTasksBtn.IsDisabled() && page.wishiesBtn.IsDisabled());
	}

	[Fact]
	public void Clicks_MoveSplitAndGatherStacks()
	{
		p[0].SetItemAndQuantity(berries, 5);
		p[3].SetItemAndQuantity(berries, 4);
		var page = Page();
		// Cell 0's 5 berries are picked up and dropped in cell 1. After the wait, the two clicks
		// on cell 3 take its 4 berries and gather the 5 from cell 1, so the held tile reads 9 and
		// cell 1 ends empty.
		Click(Cells, 0);
		Click(Cells, 1);
		Later();
		Click(Cells, 3);
		Click(Cells, 3);
		Assert.Equal(("9", true), (Txt(page.duplicateTile, "amt_bg/amt"), p[1].IsEmpty()));
		// The 9 are set down in cell 5. With SplitStack held, clicking cell 5 takes 5 and leaves 4
		// there, and clicking cell 6 drops a single one, so 4 stay held.
		Click(Cells, 5);
		Pad.SetButton("SplitStack", true);
		Later();
		Click(Cells, 5);
		Click(Cells, 6);
		Pad.SetButton("SplitStack", false);
		Assert.Equal((4, 1, 4), (p[5].amt, p[6].amt, UI_DepositTest.heldCell.amt));
	}

	[Fact]
	public void Menu_AssemblesAndDeletes()
	{
		p[0].SetItemAndQuantity(Item("RecipePieces"), 6);
		p[1].SetItemAndQuantity(mushroom, 3);
		Page();
		// The true argument opens the cell's context menu. Its first entry uses 4 of the 6 recipe
		// pieces, leaving 2, and unlocks recipe 1.
		Click(Cells, 0, true);
		Click(Menu, 0);
		Assert.Equal((2, true), (p[0].amt, ItemLibrary.Get().allRecipes[1].IsUnlocked()));
		// Closes the item popup the assembly opened before the next cell is used.
		UI_JunkGet_Simple.instance.BeginInstantClose();
		Later();
		Click(Cells, 1, true);
		Click(Menu, 0);
		UI_ConfirmationDialog.instance.Yes();
		Assert.True(p[1].IsEmpty());
	}

	[Fact]
	public void TabsAndCancel_RefusedWhileHolding()
	{
		p[0].SetItemAndQuantity(berries, 2);
		var page = Page();
		Click(Cells, 0);
		Pad.SetAxis("NavigateTab", 1f);
		Frames(1);
		Pad.SetAxis("NavigateTab", 0f);
		Tap("UIManager/UI/UI_Inventory/buttons/furniture");
		Press("Cancel");
		// While berries are held, the tab push, the furniture button and Cancel are all refused
		// with one tip. Cell 0 still shows berries and neither panel closes.
		Assert.Equal(("Place your item first!", berries, false), (ErrorTip(), p[0].template, page.closing || UI_GrumboireModal.instance.closing));
		// The same tab push now moves the journal to the friends page and closes the inventory.
		Pad.SetAxis("NavigateTab", 1f);
		Frames(1);
		Pad.SetAxis("NavigateTab", 0f);
		Assert.True(UI_AlmanacFriends.instance && (page == null || page.closing));
		Click("UIManager/UI/UI_GrumboireModal/tabs/inventory");
		page = UI_Inventory.instance;
		// Tapping these two buttons leaves the page open; only Cancel then closes it together with
		// the journal.
		Tap("UIManager/UI/UI_Inventory/buttons/tinstleTasks");
		Tap("UIManager/UI/UI_Inventory/buttons/wishies");
		Assert.False(page.closing);
		Press("Cancel");
		Assert.True((page == null || page.closing) && UI_GrumboireModal.ClosingOrClosed());
	}
}
