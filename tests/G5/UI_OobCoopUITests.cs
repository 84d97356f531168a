using UnityEngine;
using Xunit;

public class UI_OobCoopUITests : G5Test
{
	readonly CollectableItem wood = Item<CollectableItem>("wood");
	TileStuff.TileObject_Furniture coop;

	UI_OobCoopUI Panel(int level, params OobletStats[] oobs)
	{
		coop = Coop(level, wood);
		PlayerOoblet.OobletJob.LocalizeStrings();
		foreach (var o in oobs) o.status = OobletStats.Status.oobcoop;
		coop.oobcoop_assignedOoblets = oobs;
		Node(null, "interior", typeof(OobCoopInteriorSystem));
		View<UI_OobCoopUI>("stats_bonus:C stats_clear/check stats_water/check stats_harvest/check stats_plant/check stats_heat/check", r =>
		{
			var c = r.GetComponent<UI_OobCoopUI>();
			(c.oobletList, c.commentList) = (List(r, "ooblets", "btn:B btn/content/oobletName:T btn/content/oobletHook btn/content/comment_anchor"), List(r, "comments", "comment:C"));
			c.upgradeList = List(r, "upgrades", "rt:I rt/sprite:I rt/border rt/lvl:T arrow");
			c.seedsLst_rt = (c.seedsList = List(r, "seeds/list", "btn:B btn/content/seedSprite:I btn/content/seedName:T btn/content/amtbg/amt:T")).gameObject;
		});
		return Open<UI_OobCoopUI>(c => c.Init(coop));
	}

	[Fact]
	public void SlotsBonusAndStats_RemovingOoblets()
	{
		OobletStats bub = Oob("Bub"), bee = Oob("Bee");
		var panel = Panel(2, bub, bee);
		Assert.Equal((2, "Bub", bub.UIOoblet().transform.parent), (panel.oobletList.uiList.items.Length, Txt(Row(panel.oobletList, 0), "btn/content/oobletName"), Row(panel.oobletList, 0).transform.Find("btn/content/oobletHook")));
		Assert.Equal((true, true, false, false), (On(panel.stats_clear, "check"), On(panel.stats_water, "check"), On(panel.stats_harvest, "check"), panel.seedsLst_rt.transform.parent.gameObject.activeSelf));
		Assert.Contains(">10%<", panel.stats_bonus.GetComponent<ContainedText>().text);
		Click(panel.oobletList, 0);
		for (int i = 0; i < OobletManager.maxFollowBabies; i++) OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = Oob("f") });
		Click(panel.oobletList, 1);
		Assert.Equal((OobletStats.Status.following, OobletStats.Status.atHome, false), (bub.status, bee.status, On(panel.stats_clear, "check")));
		Assert.Contains(">0%<", panel.stats_bonus.GetComponent<ContainedText>().text);
	}

	[Fact]
	public void Upgrade_ConfirmRaisesTheCoop()
	{
		var panel = Panel(2);
		itemLib.oobCoops_recipes[2].Unlock();
		Press("MenuAction");
		InventoryManager.PlayerInv().Add(wood, 2, false);
		UI_OobCoopUpgrade.instance.Confirm();
		Assert.Equal((itemLib.oobcoops[2], 3), (coop.item, panel.oobletList.uiList.items.Length));
	}

	[Fact]
	public void SeedSlots_ReturnOnlyIfAllFit()
	{
		var panel = Panel(4);
		coop.oobcoop_assignedSeeds = new[] { new ItemLibrary.ItemAndAmount(Item<SeedItem>("seed"), 5) };
		foreach (var cell in InventoryManager.PlayerInv().itms) cell.SetItemAndQuantity(wood, 1);
		Click(panel.seedsList, 0);
		Assert.Equal(("Your pockets are full!", 5), (ErrorTip(), coop.oobcoop_assignedSeeds[0].amount));
		InventoryManager.PlayerInv().itms[3].FullyDeplete();
		Later();
		Click(panel.seedsList, 0);
		Assert.Equal(0, coop.oobcoop_assignedSeeds[0].amount);
	}
}
