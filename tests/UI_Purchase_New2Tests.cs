/*
 * Checks the shop purchase dialog. OpenDialog sets the player's money, builds a shop item with the
 * given stock and multi-buy flag, makes it a sellable on a shelf hook and opens the dialog on it.
 * One test steps the quantity within stock and buys. The other reads the refusals for an owned
 * garment, too little money and full pockets, each leaving money unchanged.
 */
using UnityEngine;
using static Xunit.Assert;

public class UI_Purchase_New2Tests : CleanLogTest
{
	UI_Purchase_New2 dialog;
	ShopInventory.ShopItem stock;
	PurchaseHook hook;
	InventoryManager inv => InventoryManager.I();

	/// <summary>The goods on a shop's shelf, and the player's interaction with them.</summary>
	void OpenDialog(string item, int quantity, bool multi, int money)
	{
		// Created once and reused, so every dialog opened in a test sells from the same hook.
		hook = hook ?? new GameObject("shelf").AddComponent<PurchaseHook>();
		inv.money = money;
		stock = new ShopInventory.ShopItem { item = FullItemLibrary.Get().GetItem(item), quantity = quantity, multiBuy = multi };
		var goods = ShopManager.I().CreateSellable(stock, hook);
		(dialog = Open<UI_Purchase_New2>()).Init(goods);
	}

	[Xunit.Fact]
	public void StepsQuantityWithinStock_BuyPaysGivesRestocksLogs()
	{
		GameManager.I().currentScene = SceneTag.cafe;
		OpenDialog("Honey", 3, true, 100);
		var honey = stock.item;
		int price = honey.BuyPrice();
		Equal(("100 Gummies", price + "", "Honey", true), (dialog.playerMoney.text, Str(dialog.singlePrice), dialog.describer.header.text, dialog.lessBtn.IsDisabled()));
		// From the minimum, where less is disabled, three taps reach the stock of 3 and the extra
		// tap is refused with the stock count.
		for (int i = 0; i < 3; i++) Tap(dialog, "box/multi/more");
		Equal(("3", "Only 3 available!"), (dialog.quantitytxt.text, Error()));
		Tap(dialog, "box/multi/less");
		Tap(dialog, "box/buy");
		// Buying 2 of 3 at the unit price: money is 100 - 2 × price, the player holds 2, the shelf
		// keeps 1 and the buyFromDubble count is 2.
		Equal((100 - 2 * price, 2, 1, 2), (inv.money, InventoryManager.PlayerInv().NumberOfThisItem(honey), stock.quantity, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.buyFromDubble)));
		True(hook.GetComponentInChildren<PurchaseableItem>().sellItem == stock && dialog.closing);
	}

	[Xunit.Fact]
	public void Buy_Refusals()
	{
		// Each call opens a fresh single-buy dialog of one item, taps buy and checks money is
		// untouched. It then closes the dialog with two frames to finish, so the next call starts
		// clean.
		string Try(string item, int money)
		{
			OpenDialog(item, 1, false, money);
			Tap(dialog, "box/buy");
			Equal(money, inv.money);
			string said = Error();
			dialog.BeginInstantClose();
			Frames(2);
			return said;
		}
		inv.clothingInventory.Add((WearableItem)FullItemLibrary.Get().GetItem("PajamaTop"));
		Equal("You already own this!", Try("PajamaTop", 999));
		Equal("You can't afford this!", Try("Armchair", 1));
		// Ten distinct items go into the player inventory; with them in place the next buy is
		// refused as full pockets.
		foreach (string item in new[] { "Flour", "Milk", "Butter", "Eggs", "Sugar", "Honey", "Caroot", "WildBerries", "WildMushroom", "LuckyPebble" })
			InventoryManager.PlayerInv().Add(FullItemLibrary.Get().GetItem(item), 1);
		Equal("Your pockets are full!", Try("StarWand", 999));
	}
}
