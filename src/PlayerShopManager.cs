using System;
using System.Collections.Generic;
using TileStuff;
using UnityEngine;

/// <summary>
/// The player's own shop: whether it is open, what sold today, its level, xp and upgrade points,
/// and its floor and wallpaper. While it is open, customers buy what stands on its displays.
/// </summary>
public class PlayerShopManager : ManagerSingleton<PlayerShopManager>
{
	/// <summary>
	/// Why a customer bought an item; indexes PlayerShopLibrary.saleStats.
	/// </summary>
	public enum ShopPurchaseType
	{
		None,
		Good
	}

	/// <summary>
	/// A day the shop runs an event.
	/// </summary>
	[Serializable]
	public class ShopEventDay
	{
	}

	/// <summary>
	/// One sale of the day.
	/// </summary>
	[Serializable]
	public class PurchaseEntry
	{
		public CollectableItem soldItem;
		public int amount;
		public ShopPurchaseType purchaseType;
		public bool prefered;
		public bool eventItem;
		public int gummiesPrice;
		public int xpAmount;
	}

	public bool shopIsOpen;
	public bool shopActuallyClosed = true;
	public bool didUpgradeTut;

	public int playerShopLevel;
	public int playerShopXP;
	public int upgradePoints;

	public DecorativeItem shopFlooring;
	public DecorativeItem shopWallpaper;

	public List<PurchaseEntry> purchaseHistory = new List<PurchaseEntry>();

	float sinceLastSale;

	public void AddPurchaseEntry(CollectableItem item, int amount, ShopPurchaseType type, bool prefered, bool eventItem, int gummiesPrice, int xpAmount)
	{
		PurchaseEntry e = new PurchaseEntry();
		e.soldItem = item;
		e.amount = amount;
		e.purchaseType = type;
		e.prefered = prefered;
		e.eventItem = eventItem;
		e.gummiesPrice = gummiesPrice;
		e.xpAmount = xpAmount;
		purchaseHistory.Add(e);
	}

	/// <summary>
	/// What a customer pays for the item before any bonus: its merchant price.
	/// </summary>
	public int ShopBasePrice(CollectableItem item)
	{
		return item.MerchantPrice();
	}

	/// <summary>
	/// Opens the shop for the day; it cannot be decorated until the day's summary has closed it.
	/// </summary>
	public void OpenShop()
	{
		shopIsOpen = true;
		shopActuallyClosed = false;
		sinceLastSale = 0f;
	}

	/// <summary>
	/// The shop's day ends: no more customers, and the day's summary opens (its Done clears the shop).
	/// </summary>
	public void CloseShop()
	{
		shopIsOpen = false;
		ManagerSingleton<UIManager>.I().GetPanel<UI_PlayerShopSummary>().Init();
	}

	/// <summary>
	/// While the shop is open and the player is in it, a customer buys something off a display every secondsPerSale.
	/// </summary>
	void Update()
	{
		GameManager gm = ServiceSingleton<GameManager>.instance;
		if (!shopIsOpen || gm == null || gm.WhatSceneAreWeIn() != SceneTag.playerShop || !gm.InNormalState())
		{
			return;
		}
		sinceLastSale += Time.deltaTime;
		if (sinceLastSale < PlayerShopLibrary.Get().secondsPerSale)
		{
			return;
		}
		sinceLastSale = 0f;
		foreach (TileObject_Furniture f in ManagerSingleton<TileManager>.I().furniture)
		{
			if (f.scene == SceneTag.playerShop && f.item.IsTaggedAs(ItemTag.playerShopDisplay) && f.HasContents())
			{
				Sell(f);
				return;
			}
		}
	}

	/// <summary>
	/// The first thing on the display sells at the shop's price: the player is paid, the sale is kept for the shop's
	/// summary and counted for the day's, and the HUD shows it.
	/// </summary>
	void Sell(TileObject_Furniture display)
	{
		InventoryCell cell = display.contents.itms.Find(c => !c.IsEmpty());
		CollectableItem item = cell.template;
		cell.ConsumeOne();
		if (display.interactor != null)
		{
			display.interactor.RefreshSurface();
		}
		int price = ShopBasePrice(item);
		ManagerSingleton<InventoryManager>.I().money += price;
		ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.moneyEarned, price);
		ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.sellItem_specific, 1, item, 0);
		AddPurchaseEntry(item, 1, ShopPurchaseType.Good, false, false, price, PlayerShopLibrary.Get().xpPerSale);
		if (UI_GameHUD.instance != null)
		{
			UI_GameHUD.instance.ShowShopPurchase(item, ShopPurchaseType.Good, display.position);
		}
	}

	/// <summary>
	/// Ends the shop day: closed for good and the day's sales cleared.
	/// </summary>
	public void HarshCleanShop()
	{
		shopIsOpen = false;
		shopActuallyClosed = true;
		purchaseHistory.Clear();
	}
}
