using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletInfo_AccessoriesInInventoryTests : G2OldTest
{
	[Fact]
	public void AClickPutsOnOrTakesOff_AWandNeedsHands()
	{
		var wand = Item<OobletAccessory>("wand");
		Inv().Add(wand);
		Inv().Add(Item("turnip"));
		var pip = Ooblet("Pip");
		var panel = new GameObject("acc").AddComponent<OobletInfo_AccessoriesInInventory>();
		panel.lbh = List(panel.transform);
		Kid<UnityEngine.UI.Image>(panel.lbh.uiList.sourceItem.transform, "btn/sprite");
		panel.Init(pip);
		Click(panel.lbh.uiList.items[0]);
		Equal(new[] { wand }, pip.accessories);
		Empty(panel.lbh.uiList.items);
		Inv().Add(wand);
		panel.Refresh();
		Click(panel.lbh.uiList.items[0]);
		Empty(pip.accessories);
		Equal(2, Inv().NumberOfThisItem(wand));
		Species().noHands = true;
		Click(panel.lbh.uiList.items[0]);
		Equal("they've got no hands!", ErrorShown());
		Empty(pip.accessories);
	}
}
