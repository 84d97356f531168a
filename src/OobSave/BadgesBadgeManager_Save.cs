/*
 * Copies the badge manager's three lists into arrays for saving, and back into new lists on load,
 * so the record and the live manager never share a list. Save registers the record in the save
 * data before filling it. Load writes into the existing BadgeManager singleton instead of creating
 * one.
 */
using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the BadgeManager: the badges earned and what their sparkles have bought (by id).
	/// </summary>
	[Serializable]
	public class BadgesBadgeManager_Save : SaveData<Badges.BadgeManager>
	{
		public Badges.BadgeTag[] gotBadges = new Badges.BadgeTag[0];
		public string[] recievedSparkleRewards = new string[0];
		public string[] recievedShopUpgrades = new string[0];

		public void Save(NewSaveManager sm, Badges.BadgeManager src)
		{
			sm.SD().listOfBadgesBadgeManager.Add(this);
			gotBadges = src.gotBadges.ToArray();
			recievedSparkleRewards = src.recievedSparkleRewards.ToArray();
			recievedShopUpgrades = src.recievedShopUpgrades.ToArray();
		}

		public override Badges.BadgeManager Load(NewSaveManager sm)
		{
			Badges.BadgeManager dest = ManagerSingleton<Badges.BadgeManager>.I();
			dest.gotBadges = new List<Badges.BadgeTag>(gotBadges);
			dest.recievedSparkleRewards = new List<string>(recievedSparkleRewards);
			dest.recievedShopUpgrades = new List<string>(recievedShopUpgrades);
			return dest;
		}
	}
}
