using Xunit;

public class UI_OobCoopUpgradeTests : G5Test
{
	[Fact]
	public void ShowsCost_ConfirmPays()
	{
		var wood = Item<CollectableItem>("wood");
		var pockets = InventoryManager.PlayerInv();
		pockets.Add(wood, 1, false);
		Coop(1, wood);
		int upgraded = 0;
		var panel = Open<UI_OobCoopUpgrade>(u => { u.Init(1); u.action += () => upgraded++; });
		Assert.Equal("upgrade oobcoop to <color=#50fff5>level 3</color>?", panel.header.text);
		var row = Row(panel.cost, 0).transform;
		Assert.Equal("1/2", Txt(row, "amt_bg/amt"));
		panel.Confirm();
		Assert.Equal(("You don't have the necessary ingredients!", 0, 1, false), (ErrorTip(), upgraded, pockets.NumberOfThisItem(wood), panel.closing));
		pockets.Add(wood, 2, false);
		panel.Confirm();
		Assert.Equal((1, 1, true), (upgraded, pockets.NumberOfThisItem(wood), panel.closing));
	}
}
