using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the WorldItemManager: whether the player's house is fixed up, and its outer walls, floors and
	/// wallpapers (by their UUIDs, in that order). The shop's decor is the PlayerShopManager's.
	/// </summary>
	[Serializable]
	public class WorldItemManager_Save : SaveData<WorldItemManager>
	{
		public bool houseRepaired;
		public string[] houseDecor = new string[0];

		public void Save(NewSaveManager sm, WorldItemManager src)
		{
			sm.SD().listOfWorldItemManager.Add(this);
			WorldItemManager.PlayerBuildingTemplate h = src.playerHouse;
			houseRepaired = h.repaired;
			houseDecor = Array.ConvertAll(new[] { h.outerWalls_covering, h.floorA, h.floorB, h.floorC, h.wallpaperA, h.wallpaperB, h.wallpaperC }, NewSaveManager.SavedItem);
		}

		public override WorldItemManager Load(NewSaveManager sm)
		{
			WorldItemManager dest = ManagerSingleton<WorldItemManager>.I();
			WorldItemManager.PlayerBuildingTemplate h = dest.playerHouse;
			h.repaired = houseRepaired;
			DecorativeItem[] d = Array.ConvertAll(houseDecor, NewSaveManager.LoadedItem<DecorativeItem>);
			if (d.Length == 7)
			{
				(h.outerWalls_covering, h.floorA, h.floorB, h.floorC, h.wallpaperA, h.wallpaperB, h.wallpaperC) = (d[0], d[1], d[2], d[3], d[4], d[5], d[6]);
			}
			return dest;
		}
	}
}
