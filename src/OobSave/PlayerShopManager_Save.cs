using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the PlayerShopManager: the player's shop's level, xp and upgrade points, whether the upgrades
	/// were shown, and its floor and wallpaper (by their UUIDs). The day's sales are not kept.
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

		public void Save(NewSaveManager sm, PlayerShopManager src)
		{
			sm.SD().listOfPlayerShopManager.Add(this);
			playerShopLevel = src.playerShopLevel;
			playerShopXP = src.playerShopXP;
			upgradePoints = src.upgradePoints;
			didUpgradeTut = src.didUpgradeTut;
			shopFlooring = NewSaveManager.SavedItem(src.shopFlooring);
			shopWallpaper = NewSaveManager.SavedItem(src.shopWallpaper);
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
			return dest;
		}
	}
}
