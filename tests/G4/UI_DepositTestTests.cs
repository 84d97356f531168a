using UnityEngine;
using Xunit;
using D = UI_DepositTest;
using Need = ItemLibrary.ItemAndAmount;

public class UI_DepositTestTests : G4Test
{
	readonly CollectableItem apple, pear;

	public UI_DepositTestTests()
	{
		apple = Thing("apple");
		pear = Thing("pear");
		Libraries(apple, pear);
	}

	static Need N(CollectableItem item, int amount) => new Need { itm = item, amount = amount };
	static void Click(params InventoryCell[] cells) { foreach (var c in cells) D.ClickedOnCell(c); }
	static void Stack(params InventoryCell[] cells) { foreach (var c in cells) D.CickedOnCell_Stack(c); }

	[Fact]
	public void HeldItem_MovesSplitsMerges_CancelPutsBack()
	{
		var a = new InventoryCell(apple, 5); var b = new InventoryCell(); var p = new InventoryCell(pear, 2);
		Click(a, b, b, p);
		Assert.Equal((0, apple, 5, pear, true), (b.amt, p.template, p.amt, D.heldCell.template, D.IsHeld(false)));
		D.CancelItemMove();
		Stack(p, a, a);
		Assert.Equal((2, 2, 1, 2), (Has(pear), a.amt, D.heldCell.amt, p.amt));
		var slot = new InventoryCell(apple, 5);
		slot.Limit(N(apple, 6));
		Click(p, p, slot);
		Assert.Equal((6, p, 2), (slot.amt, D.heldCell, p.amt));
		D.CancelItemMove();
		Click(new InventoryCell(pear, 2));
		Stack(slot);
		Assert.Equal(("Wrong item!", 6, 2), (TipText(), slot.amt, D.heldCell.amt));
	}

	D Panel(params Need[] needs)
	{
		var box = new GameObject("box").AddComponent<DepositTest>();
		box.isNotTownProjectDeposit = true;
		box.depositRequirements.items = needs;
		D panel = Open<D>(p =>
		{
			Wire(p.inventoryRenderer = Add<NewInventoryRenderer>(p, "inv"));
			p.inventoryRenderer.lbh = List(p, "inv/cells");
			p.deposit_lbh = List(p, "deposit");
			Add<CustomGridLayoutGroup>(p, "deposit");
			Add<MyContentSizeFitter>(p, "deposit");
		});
		panel.Init(box);
		Frames(3);
		return panel;
	}

	[Fact]
	public void FillsSlots_GivesBack_ReadyCompletesQuest()
	{
		Give(apple, 5);
		Inv.money = 10;
		D panel = Panel(N(apple, 3), N(gummies, 2));
		var inv = panel.inventoryRenderer.lbh;
		var slot = Cell(panel.deposit_lbh, 0).GetComponentInChildren<TMPro.TMP_Text>();
		Submit(inv, 0);
		Assert.Equal((2, "3/3", true), (Has(apple), slot.text, panel.submitBtn.IsDisabled()));
		Submit(inv, inv.uiList.items.Length - 1);
		Assert.Equal((8, false), (Inv.money, panel.submitBtn.IsDisabled()));
		Submit(panel.deposit_lbh, 0);
		Assert.Equal((5, "3"), (Has(apple), slot.text));
		Submit(inv, 0);
		DepositTest box = Object.FindObjectOfType<DepositTest>();
		box.associatedQuest = New<QuestData>();
		panel.ReadyButton();
		UI_ConfirmationDialog.instance.Yes();
		Frames(3);
		Assert.Equal((true, true, true), (QuestManager.I().completedQuests.Contains(box.associatedQuest), panel == null, box == null));
	}

	[Fact]
	public void Cancel_PutsTheHeldStackBack_ThenCloses()
	{
		D panel = Panel(N(apple, 3));
		var a = new InventoryCell(apple, 4);
		D.ClickedOnCell_PickupHalf(a);
		Press("Cancel");
		Assert.Equal((4, false), (a.amt, panel.closing));
		Frames(1);
		Press("Cancel");
		Assert.True(panel.closing);
	}
}
