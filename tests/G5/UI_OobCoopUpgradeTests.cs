using UnityEngine;
using Xunit;

public class UI_OobCoopUpgradeTests : G5Test
{
	[Fact]
	public void ShowsCost_ConfirmPays_CancelCloses()
	{
		var wood = Item<CollectableItem>("wood");
		var pockets = InventoryManager.PlayerInv();
		pockets.Add(wood, 1, false);
		Coop(1, wood);
		int upgraded = 0;
		var panel = Open<UI_OobCoopUpgrade>(u => { u.Init(1); u.action += () => upgraded++; });
		Assert.Equal("upgrade oobcoop to <color=#50fff5>level 3</color>?", panel.header.text);
		Assert.Equal(("two", "2", "three", "3"), (Txt(panel.oobcoop1, "desc"), Txt(panel.oobcoop1, "circle/lvl"), Txt(panel.oobcoop2, "desc"), Txt(panel.oobcoop2, "circle/lvl")));
		var row = Row(panel.cost, 0).transform;
		Assert.Equal(("1/2", 100f), (Txt(row, "amt_bg/amt"), ((RectTransform)row.Find("amt_bg")).sizeDelta.x));
		panel.Confirm();
		Assert.Equal(("You don't have the necessary ingredients!", 0, 1, false), (ErrorTip(), upgraded, pockets.NumberOfThisItem(wood), panel.closing));
		pockets.Add(wood, 2, false);
		panel.Confirm();
		Assert.Equal((1, 1, true), (upgraded, pockets.NumberOfThisItem(wood), panel.closing));
		Frames(3);
		panel = Open<UI_OobCoopUpgrade>(u => { u.Init(0); u.action += () => upgraded++; });
		Press("Cancel");
		Assert.True((panel == null || panel.closing) && upgraded == 1);
	}
}
