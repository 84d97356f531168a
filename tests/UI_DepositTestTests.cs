/*
 * Tests the donation box panel through its static cell-click handlers and through a DepositTest
 * component built on an inactive GameObject. The first test moves, splits and merges a held stack
 * between loose InventoryCells. Deposit opens a box for the given requirements and returns the
 * panel instance after three frames. The other tests fill slots from the player inventory, pay
 * gummies from the purse, take items back, submit to complete the quest, and cancel.
 */
using UnityEngine;
using Xunit;
using D = UI_DepositTest;
using Need = ItemLibrary.ItemAndAmount;

public class UI_DepositTestTests : PocketsAndListsTest
{
	const string Panel = "UIManager/UI/UI_DepositTest/";
	readonly CollectableItem berries, mushroom, gummies;

	public UI_DepositTestTests() { (berries, mushroom, gummies) = (Item("WildBerries"), Item("WildMushroom"), Item("GummiesItem")); }

	static void Click(params InventoryCell[] cells) { foreach (var c in cells) D.ClickedOnCell(c); }
	static void Stack(params InventoryCell[] cells) { foreach (var c in cells) D.CickedOnCell_Stack(c); }

	[Fact]
	public void HeldItem_MovesSplitsMerges_CancelPutsBack()
	{
		var a = new InventoryCell(berries, 5); var b = new InventoryCell(); var p = new InventoryCell(mushroom, 2);
		// Trace: clicking a picks up its 5 berries. The first click on the empty b drops them and
		// the second picks them up again. Clicking p, which holds 2 mushrooms, swaps, leaving
		// berries in p and mushrooms held, so b ends at 0.
		Click(a, b, b, p);
		Assert.Equal((0, berries, 5, mushroom, true), (b.amt, p.template, p.amt, D.heldCell.template, D.IsHeld(false)));
		D.CancelItemMove();
		// After the cancel the 2 mushrooms are back in the inventory. The stack click on p takes 3
		// of its 5 berries and leaves 2, and each stack click on a drops one, so a holds 2 and 1
		// stays held.
		Stack(p, a, a);
		Assert.Equal((2, 2, 1, 2), (Has(mushroom), a.amt, D.heldCell.amt, p.amt));
		var slot = new InventoryCell(berries, 5);
		// The slot is limited to a requirement of 6 berries, which the checks below rely on.
		slot.Limit(new Need(berries, 6));
		Click(p, p, slot);
		Assert.Equal((6, p, 2), (slot.amt, D.heldCell, p.amt));
		D.CancelItemMove();
		Click(new InventoryCell(mushroom, 2));
		Stack(slot);
		// A stack click with mushrooms on the berry-limited slot shows the wrong-item tip and
		// moves nothing: the slot stays at 6 and the 2 mushrooms stay held.
		Assert.Equal(("Wrong item!", 6, 2), (TipText(), slot.amt, D.heldCell.amt));
	}

	/// <summary>The player uses a quest's donation box, placed as its scene holds it.</summary>
	D Deposit(string box, params Need[] needs)
	{
		Playing();
		var go = new GameObject(box);
		// The object stays inactive while its fields are set, so its startup code runs only on
		// activation and sees the configured requirements and quest.
		go.SetActive(false);
		var deposit = go.AddComponent<DepositTest>();
		(deposit.isNotTownProjectDeposit, deposit.depositName, deposit.depositRequirements.items) = (true, box, needs);
		deposit.associatedQuest = Resources.Load<QuestData>("Quests/MendTheBridge");
		go.SetActive(true);
		Use(deposit);
		// The panel is given three frames to open before its instance is read.
		Frames(3);
		return D.instance;
	}

	[Fact]
	public void FillsSlots_PaysFromThePurse_GivesBack_ReadyCompletesQuest()
	{
		Give(berries, 5);
		Inv.money = 10;
		D panel = Deposit("bridge box", new Need(berries, 3), new Need(gummies, 2));
		var inv = panel.inventoryRenderer.lbh;
		// The list holds every player inventory cell plus one extra row; picking that last row
		// pays gummies from the purse below.
		Assert.Equal(("bridge box", InventoryManager.PlayerInv().itms.Count + 1), (panel.depositName.text, inv.uiList.items.Length));
		Pick(inv, 0);
		// Picking the 5-berry row fills the 3 needed and leaves 2 in the pocket; submit stays
		// disabled while the gummies are still owed.
		Assert.Equal((2, "3/3", true), (Has(berries), Text(Row(panel.deposit_lbh, 0)), panel.submitBtn.IsDisabled()));
		Pick(inv, inv.uiList.items.Length - 1);
		// Picking the last row takes 2 from the purse, 10 down to 8, and with both slots full
		// submit becomes enabled.
		Assert.Equal((8, "2/2", false), (Inv.money, Text(Row(panel.deposit_lbh, 1)), panel.submitBtn.IsDisabled()));
		Select(panel.deposit_lbh, 0);
		Assert.True(UI_FloatingItemDescriber.instance);
		Pick(panel.deposit_lbh, 0);
		// Picking the filled slot gives its 3 berries back, 2 up to 5, and the row reads just "3".
		Assert.Equal((5, "3", true), (Has(berries), Text(Row(panel.deposit_lbh, 0)), panel.submitBtn.IsDisabled()));
		Pick(inv, 0);
		DepositTest box = Object.FindObjectOfType<DepositTest>();
		Click(Panel + "ready");
		UI_ConfirmationDialog.instance.Yes();
		Frames(3);
		// Once the player confirms, the quest is completed and the box object is destroyed. The
		// panel may already be destroyed too, hence the null check before closing.
		Assert.Equal((true, true, true), (QuestManager.I().completedQuests.Contains(box.associatedQuest), panel == null || panel.closing, box == null));
	}

	[Fact]
	public void Cancel_PutsTheHeldStackBack_ThenCloses()
	{
		Give(berries, 4);
		D panel = Deposit("pond box", new Need(berries, 3));
		var cell = InventoryManager.PlayerInv().itms[0];
		// With half the stack held, the first Cancel only puts it back to 4 and keeps the panel
		// open; after a frame, a second Cancel closes it.
		D.ClickedOnCell_PickupHalf(cell);
		Press("Cancel");
		Assert.Equal((4, false), (cell.amt, panel.closing));
		Frames(1);
		Press("Cancel");
		Assert.True(panel.closing);
	}
}
