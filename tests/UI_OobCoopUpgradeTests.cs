/*
 * Checks the coop upgrade popup. Init(1) shows both coops and the planklet cost, here 1 of 6 held.
 * Confirm without enough planks shows an error, calls no action and takes nothing. With 7 planks,
 * confirm takes 6, invokes the action once and closes.
 */
using Xunit;

public class UI_OobCoopUpgradeTests : OobletsAndFurnitureTest
{
	[Fact]
	public void ShowsBothCoopsAndCost_ConfirmPays()
	{
		var planks = Item("planklet");
		var pockets = InventoryManager.PlayerInv();
		pockets.Add(planks, 1, false);
		int upgraded = 0;
		var panel = Get<UI_OobCoopUpgrade>();
		panel.Init(1);
		panel.action += () => upgraded++;
		Frames(3);
		Assert.Equal(("upgrade oobcoop to <color=#50fff5>level 3</color>?", "Room for two ooblets.", "3"), (panel.header.text, Txt(panel.oobcoop1, "desc"), Txt(panel.oobcoop2, "circle/lvl")));
		Assert.Equal("1/6", Txt(Row(panel.cost, 0), "amt_bg/amt"));
		Tap("UIManager/UI/UI_OobCoopUpgrade/confirm");
		Assert.Equal(("You don't have the necessary ingredients!", 0, 1, false), (ErrorTip(), upgraded, pockets.NumberOfThisItem(planks), panel.closing));
		pockets.Add(planks, 6, false);
		Click("UIManager/UI/UI_OobCoopUpgrade/confirm");
		Assert.Equal((1, 1, true), (upgraded, pockets.NumberOfThisItem(planks), panel == null || panel.closing));
	}
}
