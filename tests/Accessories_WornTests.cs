/*
 * Checks the journal's list of worn accessories: a worn wand shows its type label, sprite, name
 * tooltip and a remove prompt. While every inventory cell is full, a click leaves the wand worn
 * and shows the full-pockets error. Once one cell is emptied, a click moves the wand into the
 * inventory and switches the row to its empty state.
 */
using UnityEngine;
using Xunit;

public class Accessories_WornTests : ScenePathTest
{
	[Fact]
	public void TheJournalShowsWhatItWears_AClickTakesItOff_UnlessPocketsAreFull()
	{
		BehindTheCheck();
		new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		UIManager.I();
		InputController.I();
		Frames(16);
		var wand = Item<OobletAccessory>("StarWand");
		var pip = new OobletStats { species = OobletSpecies.bee, NickName = "Pip" };
		pip.accessories = new System.Collections.Generic.List<OobletAccessory> { wand };
		// One Caroot in every cell leaves no free slot for the wand, which is why the first click
		// below must fail.
		foreach (InventoryCell cell in InventoryManager.PlayerInv().itms) cell.SetItemAndQuantity(Item<CollectableItem>("Caroot"), 1);
		Transform wandRow = ToItsAccessories(pip).wornLbh.uiList.items[(int)OobletAccessory.AccessoryType.wand].transform;
		var tip = wandRow.Find("btn").GetComponent<ToolTippableUI>();
		Assert.Equal(("wand", wand.Sprite, wand.DisplayName(false), "remove"), (wandRow.Find("type").GetComponent<ContainedText>().text, wandRow.Find("btn/img").GetComponent<UnityEngine.UI.Image>().sprite, tip.tooltipMessage, tip.aButton));
		Click(wandRow.Find("btn").gameObject, 1);
		Assert.Equal(("Your pockets are full!", wand), (UI_ErrorTip.instance.textContainer.text, pip.accessories[0]));
		InventoryManager.PlayerInv().itms[0].FullyDeplete();
		Click(wandRow.Find("btn").gameObject);
		Assert.Equal((0, 1, false, true), (pip.accessories.Count, InventoryManager.PlayerInv().NumberOfThisItem(wand), wandRow.Find("btn").gameObject.activeSelf, wandRow.Find("empty").gameObject.activeSelf));
	}
}
