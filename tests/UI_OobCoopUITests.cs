/*
 * Tests the oobcoop panel for coops of different levels placed on the farm. Coop() enters play,
 * places the coop, marks the given ooblets as living there, assigns them and uses the coop. It
 * keeps the coop in the coop field for later asserts. The tests cover the ooblet slots and the
 * bonus they give, the upgrade flow, and how assigned seeds return to the pockets.
 */
using Xunit;

public class UI_OobCoopUITests : OobletsAndFurnitureTest
{
	TileStuff.TileObject_Furniture coop;

	/// <summary>The player uses the coop of that level on the farm, its ooblets assigned as the save holds them.</summary>
	UI_OobCoopUI Coop(int level, params OobletStats[] oobs)
	{
		Playing();
		coop = Placed("Oobcoop" + level, SceneTag.playerFarm);
		foreach (var o in oobs) o.status = OobletStats.Status.oobcoop;
		coop.oobcoop_assignedOoblets = oobs;
		Use(coop.interactor);
		return UI_OobCoopUI.instance;
	}

	/// <summary>
	/// The bonus is matched by its percent figure, such as &gt;10%&lt; with two ooblets.
	/// </summary>
	string Bonus(UI_OobCoopUI panel) => panel.stats_bonus.GetComponent<ContainedText>().text;

	[Fact]
	public void SlotsBonusAndStats_RemovingOoblets()
	{
		OobletStats bub = Oob("Bub"), bee = Oob("Bee");
		var panel = Coop(2, bub, bee);
		Assert.Equal((2, "Bub", bub.UIOoblet().transform.parent), (panel.oobletList.uiList.items.Length, Txt(Row(panel.oobletList, 0), "btn/content/oobletName"), Row(panel.oobletList, 0).transform.Find("btn/content/oobletHook")));
		// With Bub and Bee, clearing and watering are ticked but harvesting is not, and a level-2
		// coop shows no seed list.
		Assert.Equal((true, true, false, false), (On(panel.stats_clear.gameObject, "check"), On(panel.stats_water.gameObject, "check"), On(panel.stats_harvest.gameObject, "check"), panel.seedsLst_rt.transform.parent.gameObject.activeSelf));
		Assert.Contains(">10%<", Bonus(panel));
		// Clicking a slot takes its ooblet out, and Bub becomes a follower. Once followers reach
		// maxFollowBabies, Bee goes home instead.
		Click(panel.oobletList, 0);
		for (int i = 0; i < OobletManager.maxFollowBabies; i++) OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = Oob("f") });
		Click(panel.oobletList, 1);
		Assert.Equal((OobletStats.Status.following, OobletStats.Status.atHome, false), (bub.status, bee.status, On(panel.stats_clear.gameObject, "check")));
		// With both ooblets gone the bonus drops to 0%.
		Assert.Contains(">0%<", Bonus(panel));
	}

	[Fact]
	public void Upgrade_ConfirmRaisesTheCoop()
	{
		var panel = Coop(2);
		// MenuAction opens the upgrade only after the next blueprint is unlocked.
		Press("MenuAction");
		Assert.Equal("You haven't discovered this blueprint yet!", ErrorTip());
		ItemLibrary.Get().oobCoops_recipes[2].Unlock();
		Press("MenuAction");
		InventoryManager.PlayerInv().Add(Item("planklet"), 6, false);
		Click("UIManager/UI/UI_OobCoopUpgrade/confirm");
		// After 6 planklets are paid, the coop becomes oobcoops[2] and the panel shows 3 slots.
		Assert.Equal((ItemLibrary.Get().oobcoops[2], 3), (coop.item, panel.oobletList.uiList.items.Length));
	}

	[Fact]
	public void SeedSlots_ReturnOnlyIfAllFit()
	{
		var panel = Coop(4);
		// The 5 seeds come back only if the pockets can hold them all. With every cell full of
		// stone the click is refused and all 5 stay.
		coop.oobcoop_assignedSeeds = new[] { new ItemLibrary.ItemAndAmount(Item("seed"), 5) };
		foreach (var cell in InventoryManager.PlayerInv().itms) cell.SetItemAndQuantity(Item("stone"), 1);
		Click(panel.seedsList, 0);
		Assert.Equal(("Your pockets are full!", 5), (ErrorTip(), coop.oobcoop_assignedSeeds[0].amount));
		// Emptying one cell makes room, so the next click returns all 5.
		InventoryManager.PlayerInv().itms[3].FullyDeplete();
		Frames(5);
		Click(panel.seedsList, 0);
		Assert.Equal(0, coop.oobcoop_assignedSeeds[0].amount);
	}
}
