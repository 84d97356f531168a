/*
 * Drives the filtered item picker through its two steps, choosing an item and then an amount, with
 * berries and mushrooms in the inventory. Launch subscribes an action that records the chosen cell
 * and amount, greys out mushrooms, and filters to any non-null item. The tests check that picks on
 * greyed rows are ignored, that the quantity stays between 1 and the stack size, and that Cancel
 * steps back before it closes.
 */
using Xunit;
using F = UI_FilteredInventoryList;

public class UI_FilteredInventoryListTests : PocketsAndListsTest
{
	readonly CollectableItem berries, mushroom;
	InventoryCell chosen;
	int amount;

	public UI_FilteredInventoryListTests()
	{
		(berries, mushroom) = (Item("WildBerries"), Item("WildMushroom"));
		Give(berries, 3);
		Give(mushroom, 2);
	}

	F Launch()
	{
		F panel = Get<F>();
		panel.action += (c, n) => { chosen = c; amount = n; };
		panel.disableFilter += i => i == mushroom;
		panel.Init(i => i != null, "Pick", "add");
		return panel;
	}

	[Fact]
	public void PicksItemThenAmount_SkippingGreyed()
	{
		// No gummies are held, so the launch helper opens nothing and no instance exists.
		Assert.False(F.LaunchIfFilterHasResults(i => i == Item("GummiesItem"), "Pick", "add") || F.instance);
		F panel = Launch();
		// Row 1 is the greyed mushroom row, so picking it leaves the panel in the item step.
		Pick(panel.renderedItems, 1);
		Assert.Equal((2, F.State.chooseItem), (panel.renderedItems.uiList.items.Length, panel.state));
		Pick(panel.renderedItems, 0);
		Assert.Equal(("1 / 3", true, "Wild Berries"), (panel.quantityText.text, panel.minusButton.IsDisabled(), panel.chosenItemText.text));
		// Three plus presses from 1 stop at the stack of 3 and disable plus there; one minus then
		// leaves 2 to commit.
		for (int i = 0; i < 3; i++) Click("UIManager/UI/UI_FilteredInventoryList/quantityGrp/plus");
		Assert.Equal(("3 / 3", true), (panel.quantityText.text, panel.plusButton.IsDisabled()));
		Click("UIManager/UI/UI_FilteredInventoryList/quantityGrp/minus");
		Click("UIManager/UI/UI_FilteredInventoryList/quantityGrp/commit");
		Assert.Equal((berries, 2, true), (chosen.template, amount, panel == null || panel.closing));
	}

	[Fact]
	public void Cancel_StepsBackThenCloses_AfterLockout()
	{
		F panel = Launch();
		Pick(panel.renderedItems, 0);
		Press("Cancel");
		Assert.Equal(F.State.chooseItem, panel.state);
		// A second Cancel right after stepping back is ignored; after five frames a Cancel closes
		// the panel.
		Press("Cancel");
		Assert.False(panel.closing);
		Frames(5);
		Press("Cancel");
		Assert.True(panel.closing);
	}
}
