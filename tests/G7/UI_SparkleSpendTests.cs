using System.Collections.Generic;
using System.Linq;
using Badges;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class UI_SparkleSpendTests : G7Legacy
{
	readonly MusicTag before = New<MusicTag>("town");

	static BadgeLibrary.FlatReward_Sparkles Wish(string id, int cost, int level = 0, string lockedBy = "") => new BadgeLibrary.FlatReward_Sparkles
		{ id = id, cost = cost, lockedUntilLevel = level, lockedBy_id = lockedBy, repeat = id == "again", reward = new Reward { rewardType = Reward.RewardType.item, item = Item<CollectableItem>(id) } };

	UI_SparkleSpend Shop(int wishies, params BadgeLibrary.FlatReward_Sparkles[] wishes)
	{
		data.numberlibrary.xpCaps = new[] { 100 };
		ItemLibrary.Get().zowie = Item<CollectableItem>("wishies");
		Lib<WishiesStore>().wishies = wishes;
		InventoryManager.I().sparklePoints = new InventoryCell(ItemLibrary.Get().zowie, wishies);
		InventoryManager.I().PlayerLevel = 2;
		BadgeManager.I().recievedSparkleRewards = new List<string> { "got", "again" };
		MusicManager.I().currentMusic = before;
		var v = View<UI_SparkleSpend>();
		v.rewardlbh = List(v, "list", row =>
		{
			Add<ToolTippableUI>(Add<AltButtonJuice2>(Add<Button>(row, "btn"), ""), "");
			foreach (string text in new[] { "locked/text", "item/amtTxt", "itemName1", "itemName2", "cost/text" })
				Add<TMPro.TextMeshProUGUI>(row, "btn/" + text);
			Add<ButtonShimmer>(Add<Image>(row, "btn/cost"), "");
			Add<RenderUIMesh>(row, "btn/mesh");
		});
		v.music = New<MusicTag>("shop");
		var shop = Open<UI_SparkleSpend>();
		shop.Init();
		return shop;
	}

	static string[] Names(UI_SparkleSpend shop) => shop.rewardlbh.uiList.items.Select(r => Said(r.transform, "btn/itemName1")).ToArray();

	[Fact]
	public void Init_OffersTheWishesLeft()
	{
		Describers();
		var shop = Shop(7, Wish("got", 1), Wish("again", 2), Wish("after", 1, 0, "missing"), Wish("later", 1, 5), Wish("hat", 9, 1));
		Equal(new[] { "again", "hat" }, Names(shop).Take(2));
		Contains(">3<", Said(Row(shop.rewardlbh, 2).transform, "btn/locked"));
		Equal("7 wishies|shop", shop.zowiesText.text + "|" + MusicManager.I().currentMusic.name);
		shop.rewardlbh.selectDelegate(1, Row(shop.rewardlbh, 1).transform);
		Equal("hat", UI_FloatingItemDescriber.instance.describer.header.text);
	}

	[Fact]
	public void Buying_GivesTheWishForWishies()
	{
		Confirmations();
		View<UI_JunkGet_Simple>();
		var hat = Wish("hat", 5);
		var shop = Shop(7, hat, Wish("scarf", 1));
		shop.rewardlbh.Submit(Row(shop.rewardlbh, 0));
		Contains("Spend 5 wishies on", UI_ConfirmationDialog.instance.text.text);
		UI_ConfirmationDialog.instance.Yes();
		True(BadgeManager.I().recievedSparkleRewards.Contains("hat") && InventoryManager.PlayerInv().HasItem((CollectableItem)hat.reward.item));
		Equal(2, InventoryManager.I().sparklePoints.amt);
		Frames(1);
		Equal(new[] { "scarf" }, Names(shop));
	}

	[Fact]
	public void Cancel_ClosesAndRestoresTheMusic()
	{
		Confirmations();
		var shop = Shop(7, Wish("hat", 5));
		var mesh = Row(shop.rewardlbh, 0).GetComponentInChildren<RenderUIMesh>(true).gameObject;
		shop.rewardlbh.Submit(Row(shop.rewardlbh, 0));
		Frames(1);
		False(mesh.activeSelf);
		Press("Cancel");
		Frames(3);
		True(!shop.closing && mesh.activeSelf);
		Press("Cancel");
		True(shop.closing && MusicManager.I().currentMusic == before);
	}
}
