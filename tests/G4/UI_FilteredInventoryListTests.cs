using Xunit;
using F = UI_FilteredInventoryList;

public class UI_FilteredInventoryListTests : G4Test
{
	readonly CollectableItem apple, pear;
	InventoryCell chosen;
	int amount;

	public UI_FilteredInventoryListTests()
	{
		apple = Thing("apple");
		pear = Thing("pear");
		Libraries();
		PickerView();
		Give(apple, 3);
		Give(pear, 2);
	}

	F Launch()
	{
		F panel = Get<F>();
		panel.action += (c, n) => { chosen = c; amount = n; };
		panel.disableFilter += i => i == pear;
		panel.Init(i => i != gummies, "Pick", "add");
		return panel;
	}

	[Fact]
	public void PicksItemThenAmount_SkippingGreyed()
	{
		Assert.False(F.LaunchIfFilterHasResults(i => i == gummies, "Pick", "add") || F.instance);
		F panel = Launch();
		Submit(panel.renderedItems, 1);
		Assert.Equal((2, F.State.chooseItem), (panel.renderedItems.uiList.items.Length, panel.state));
		Submit(panel.renderedItems, 0);
		Assert.Equal(("1 / 3", true), (panel.quantityText.text, panel.minusButton.IsDisabled()));
		panel.PlusBtn(); panel.PlusBtn(); panel.PlusBtn();
		Assert.Equal(("3 / 3", true), (panel.quantityText.text, panel.plusButton.IsDisabled()));
		panel.MinusBtn();
		panel.Commit();
		Assert.Equal((apple, 2, true), (chosen.template, amount, panel.closing));
	}

	[Fact]
	public void Cancel_StepsBackThenCloses_AfterLockout()
	{
		F panel = Launch();
		Frames(3);
		Submit(panel.renderedItems, 0);
		Press("Cancel");
		Assert.Equal(F.State.chooseQuantity, panel.state);
		Frames(5);
		Press("Cancel");
		Frames(5);
		Assert.Equal(F.State.chooseItem, panel.state);
		Press("Cancel");
		Assert.True(panel.closing);
	}
}
