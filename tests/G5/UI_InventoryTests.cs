using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_InventoryTests : G5Test
{
	readonly CollectableItem apple = Item<CollectableItem>("apple");
	readonly InventoryManager inv;
	readonly List<InventoryCell> p;

	public UI_InventoryTests()
	{
		(inv, p) = (InventoryManager.I(), InventoryManager.PlayerInv().itms);
		(itemLib.gummy, itemLib.zowie) = (Item<CollectableItem>("gummy"), Item<CollectableItem>("zowie"));
		(itemLib.gummy.dispName_p, itemLib.zowie.dispName_p) = ("gummies", "zowies");
		fullLib.items = new[] { Item<CollectableItem>("token", "fcc870f5e81f6204bb8f012bd4128426") };
		UI_Inventory.LocalizeStrings();
		UI_ContextMenu.LocalizeStrings();
		View<UI_ContextMenu>();
		View<UI_ConfirmationDialog>();
		View<UI_Inventory>("duplicateTile/icon:I duplicateTile/amt_bg/amt:T tinstleTasksBtn:ToolTippableUI", r =>
		{
			var page = r.GetComponent<UI_Inventory>();
			(page.clubhouseTokens_list, page.chColors) = (List(r, "tokens", ":I,C mesh:RenderUIMesh"), new[] { Color.red, Color.green, Color.blue });
		});
	}

	UI_Inventory Page() => Open<UI_Inventory>(i => i.Init());

	ListBehaviourHandler Cells => UI_Inventory.instance.invRend.lbh;

	ListBehaviourHandler Menu => UI_ContextMenu.instance.lbh;

	void Journal()
	{
		var lib = Make<UILibrary>();
		(lib.grumboirePages, lib.slidingTweens) = (new[] { UILibrary.GrumboirePage.main, UILibrary.GrumboirePage.inventory, UILibrary.GrumboirePage.unused }, new UIPanelTween[3]);
		Static<UILibrary>("loaded", lib);
		View<UI_GrumboireModal>("pagination/dot/dotImg forEnergy/m:UI_LinearMeter,EnergyMeter :GrumboireTabs", r =>
		{
			r.Find("pagination").gameObject.AddComponent<UI_List>().sourceItem = r.Find("pagination/dot").gameObject;
			r.GetComponentInChildren<EnergyMeter>(true).energyFill = r.GetComponentInChildren<UI_LinearMeter>(true);
			(r.GetComponent<UI_GrumboireModal>().recolourMaterial, r.GetComponent<UI_GrumboireModal>().pageColours) = (Blank<Material>("book"), new Color[9]);
		});
		Open<UI_GrumboireModal>();
	}

	[Fact]
	public void Init_ShowsPurseLevelAndTokens()
	{
		(inv.money, inv.playerXP) = (1, 42.4f);
		inv.clubhouseTokenInventory.Add(fullLib.items[0], 3, false);
		var page = Page();
		Assert.Equal(("1 gummy", "0 zowies", "42/100 xp"), (page.moneyText.text, page.zowiesText.text, page.xpText_total.text));
		var token = Assert.Single(page.clubhouseTokens_list.uiList.items);
		Assert.True(token.GetComponent<Image>().color == Color.blue && page.tinstleTasksBtn.IsDisabled() && page.wishiesBtn.IsDisabled());
	}

	[Fact]
	public void Clicks_MoveSplitAndGatherStacks()
	{
		p[0].SetItemAndQuantity(apple, 5);
		p[3].SetItemAndQuantity(apple, 4);
		var page = Page();
		Click(Cells, 0);
		Click(Cells, 1);
		Later();
		Click(Cells, 3);
		Click(Cells, 3);
		Assert.Equal(("9", true), (Txt(page.duplicateTile, "amt_bg/amt"), p[1].IsEmpty()));
		Click(Cells, 5);
		Pad.SetButton("SplitStack", true);
		Later();
		Click(Cells, 5);
		Click(Cells, 6);
		Assert.Equal((4, 1, 4), (p[5].amt, p[6].amt, UI_DepositTest.heldCell.amt));
	}

	[Fact]
	public void Menu_AssemblesAndDeletes()
	{
		var recipe = Make<CraftingRecipe>();
		(recipe.outItem, itemLib.allRecipes) = (new CraftingRecipe.ProcessorRecipeItem { itm = apple }, new[] { recipe });
		p[0].SetItemAndQuantity(Item<CollectableItem>("pieces", "1095dad8cf820c24a8ecaf76a7295f1a"), 6);
		p[1].SetItemAndQuantity(apple, 3);
		View<UI_JunkGet_Simple>();
		Page();
		Click(Cells, 0, true);
		Click(Menu, 0);
		Assert.Equal((2, true), (p[0].amt, recipe.IsUnlocked()));
		UI_JunkGet_Simple.instance.BeginInstantClose();
		Click(Cells, 1, true);
		Click(Menu, 0);
		UI_ConfirmationDialog.instance.Yes();
		Assert.True(p[1].IsEmpty());
	}

	[Fact]
	public void TabsAndCancel_RefusedWhileHolding()
	{
		p[0].SetItemAndQuantity(apple, 2);
		Journal();
		var page = Page();
		Click(Cells, 0);
		Pad.SetAxis("NavigateTab", 1f);
		Frames(1);
		Pad.SetAxis("NavigateTab", 0f);
		page.OpenFurniture();
		Press("Cancel");
		Assert.Equal(("Place your item first!", apple, false), (ErrorTip(), p[0].template, page.closing || UI_GrumboireModal.instance.closing));
		Pad.SetAxis("NavigateTab", -1f);
		Frames(1);
		Assert.True(UI_GrumboireModal.lastPage == UILibrary.GrumboirePage.main && (page == null || page.closing));
		page = Page();
		page.OpenTinstleTasks();
		page.OpenSparklesUI();
		Assert.False(page.closing);
		Press("Cancel");
		Assert.True((page == null || page.closing) && UI_GrumboireModal.ClosingOrClosed());
	}
}
