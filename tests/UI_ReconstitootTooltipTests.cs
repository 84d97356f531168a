/*
 * Checks the trash counter on the tooltip: Boop refreshes the shown count, so adding 2 to 3 trash
 * reads 5 only after the second Boop.
 */
using Xunit;
using static Xunit.Assert;

public class UI_ReconstitootTooltipTests : CleanLogTest
{
	[Fact]
	public void CountsTrash_BoopRecounts()
	{
		var trash = FullItemLibrary.Get().GetItem("TrashItem");
		InventoryManager.PlayerInv().Add(trash, 3);
		UI_ReconstitootTooltip.Boop();
		var tip = Open<UI_ReconstitootTooltip>();
		Equal("3", tip.text.text);
		InventoryManager.PlayerInv().Add(trash, 2);
		UI_ReconstitootTooltip.Boop();
		Equal("5", tip.text.text);
	}
}
