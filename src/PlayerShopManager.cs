using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's own shop: whether it is open, what sold today, its level, xp and upgrade points,
/// and its floor and wallpaper.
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
	/// Ends the shop day: closed for good and the day's sales cleared.
	/// </summary>
	public void HarshCleanShop()
	{
		shopIsOpen = false;
		shopActuallyClosed = true;
		purchaseHistory.Clear();
	}
}
