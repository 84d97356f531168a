/*
 * Checks the wishies shop. Shop sets the wishie balance, player level 2 and two wishes already
 * received, records the playing music, then opens and initialises the panel. Tests cover the
 * offered list, buying for wishies, and the two-step Cancel. The first Cancel dismisses the
 * confirmation; the second closes the shop and restores the music.
 */
using System.Collections.Generic;
using System.Linq;
using Badges;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Xunit.Assert;

public class UI_SparkleSpendTests : SceneObjectTest
{
	/// <summary>
	/// Music playing before the shop opened, compared after closing.
	/// </summary>
	MusicTag before;

	UI_SparkleSpend Shop(int wishies)
	{
		InventoryManager.I().sparklePoints = new InventoryCell(ItemLibrary.Get().zowie, wishies);
		InventoryManager.I().PlayerLevel = 2;
		BadgeManager.I().recievedSparkleRewards = new List<string> { "wishStar", "wishHoney" };
		before = MusicManager.I().currentMusic;
		var shop = Open<UI_SparkleSpend>();
		shop.Init();
		return shop;
	}

	/// <summary>
	/// Each row's item name, in list order.
	/// </summary>
	static string[] Names(UI_SparkleSpend shop) => shop.rewardlbh.uiList.items.Select(r => Str(r.transform, "btn/itemName1")).ToArray();

	[Fact]
	public void Init_OffersTheWishesLeft()
	{
		var shop = Shop(7);
		Equal(new[] { "Honey", "Floppy Hat" }, Names(shop).Take(2));
		Equal(3, shop.rewardlbh.uiList.items.Length);
		// The third row is locked, its text naming 3 while the player level is 2.
		Contains(">3<", Str(Row(shop.rewardlbh, 2), "btn/locked"));
		Equal(("7 Wishies", "WishiesShopMusic"), (shop.zowiesText.text, MusicManager.I().currentMusic.name));
		EventSystem.current.SetSelectedGameObject(Row(shop.rewardlbh, 1).Find("btn").gameObject);
		Equal("Floppy Hat", UI_FloatingItemDescriber.instance.describer.header.text);
	}

	[Fact]
	public void Buying_GivesTheWishForWishies()
	{
		var shop = Shop(7);
		Pick(shop.rewardlbh, 1);
		Contains("Spend 5 Wishies on", UI_ConfirmationDialog.instance.text.text);
		Tap(UI_ConfirmationDialog.instance, "box/yuh");
		True(BadgeManager.I().recievedSparkleRewards.Contains("wishHat") && InventoryManager.I().clothingInventory.Contains((WearableItem)FullItemLibrary.Get().GetItem("FloppyHat")));
		// 7 wishies less the 5 quoted leaves 2.
		Equal(2, InventoryManager.I().sparklePoints.amt);
		Frames(1);
		// One frame later the bought wish is gone and the next one takes its row.
		Equal(new[] { "Honey", "Winter Coat" }, Names(shop).Take(2));
	}

	[Fact]
	public void Cancel_ClosesAndRestoresTheMusic()
	{
		var shop = Shop(7);
		// The second row's 3D mesh, hidden while its confirmation is open.
		var mesh = Row(shop.rewardlbh, 1).GetComponentInChildren<RenderUIMesh>(true).gameObject;
		Pick(shop.rewardlbh, 1);
		Frames(1);
		False(mesh.activeSelf);
		// The first Cancel only dismisses the confirmation and brings the mesh back; the second
		// closes the shop.
		Press("Cancel");
		Frames(3);
		True(!shop.closing && mesh.activeSelf);
		Press("Cancel");
		True(shop.closing && MusicManager.I().currentMusic == before);
	}
}
