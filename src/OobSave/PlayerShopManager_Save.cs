using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the PlayerShopManager: the player's shop's level, xp and upgrade points, whether the upgrades
	/// were shown, its floor and wallpaper (by their UUIDs), and whether it is open with the day's sales so far (their
	/// items by their UUIDs), which its summary is still to count. A shop saved while its summary shows loads closed.
	/// </summary>
	[Serializable]
	public class PlayerShopManager_Save : SaveData<PlayerShopManager>
	{
		public int playerShopLevel;
		public int playerShopXP;
		public int upgradePoints;
		public bool didUpgradeTut;
		public string shopFlooring = "";
		public string shopWallpaper = "";
		public bool shopIsOpen;
		public PlayerShopManager.PurchaseEntry[] purchaseHistory = new PlayerShopManager.PurchaseEntry[0];
		public string[] soldItems = new string[0];

		public void Save(NewSaveManager sm, PlayerShopManager src)
		{
			sm.SD().listOfPlayerShopManager.Add(this);
			playerShopLevel = src.playerShopLevel;
			playerShopXP = src.playerShopXP;
			upgradePoints = src.upgradePoints;
			didUpgradeTut = src.didUpgradeTut;
			shopFlooring = NewSaveManager.SavedItem(src.shopFlooring);
			shopWallpaper = NewSaveManager.SavedItem(src.shopWallpaper);
			shopIsOpen = src.shopIsOpen;
			// The sales are kept while the shop is open; once closed, its summary has counted them or is counting them.
			if (shopIsOpen)
			{
				purchaseHistory = src.purchaseHistory.ToArray();
				soldItems = src.purchaseHistory.ConvertAll(e => NewSaveManager.SavedItem(e.soldItem)).ToArray();
			}
		}

		public override PlayerShopManager Load(NewSaveManager sm)
		{
			PlayerShopManager dest = ManagerSingleton<PlayerShopManager>.I();
			dest.playerShopLevel = playerShopLevel;
			dest.playerShopXP = playerShopXP;
			dest.upgradePoints = upgradePoints;
			dest.didUpgradeTut = didUpgradeTut;
			dest.shopFlooring = NewSaveManager.LoadedItem<DecorativeItem>(shopFlooring);
			dest.shopWallpaper = NewSaveManager.LoadedItem<DecorativeItem>(shopWallpaper);
			dest.shopIsOpen = shopIsOpen;
			dest.shopActuallyClosed = !shopIsOpen;
			for (int i = 0; i < soldItems.Length; i++)
				purchaseHistory[i].soldItem = NewSaveManager.LoadedItem<CollectableItem>(soldItems[i]);
			dest.purchaseHistory = new System.Collections.Generic.List<PlayerShopManager.PurchaseEntry>(purchaseHistory);
			return dest;
		}
	}
}
