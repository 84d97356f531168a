using System.Collections.Generic;
using UnityEngine;

namespace Badges
{
	/// <summary>
	/// The badges the player has earned, and what their sparkles have bought (the wishies and the player shop's
	/// upgrades, by id). Statistics asks it to check the badges whenever an action is counted.
	/// </summary>
	public class BadgeManager : ManagerSingleton<BadgeManager>
	{
		public List<BadgeTag> gotBadges = new List<BadgeTag>();
		public List<string> recievedSparkleRewards = new List<string>();
		public List<string> recievedShopUpgrades = new List<string>();

		static TextObject badgeEarned;

		public bool BadgeIsGot(BadgeTag tag)
		{
			return gotBadges != null && gotBadges.Contains(tag);
		}

		/// <summary>
		/// Earns every badge whose action has now been done often enough.
		/// </summary>
		public void CheckBadges()
		{
			BadgeLibrary lib = BadgeLibrary.Get();
			if (lib == null || lib.badges == null)
				return;
			Stats.Statistics stats = ManagerSingleton<Stats.Statistics>.I();
			for (int i = 0; i < lib.badges.Length; i++)
			{
				BadgeObject badge = lib.badges[i];
				if (badge == null || BadgeIsGot(badge.tag))
					continue;
				if (stats.GetCountOfAction(badge.action) >= badge.amount)
					Earn(badge);
			}
		}

		/// <summary>
		/// The badge is marked got before it is logged, since logging checks the badges again.
		/// </summary>
		void Earn(BadgeObject badge)
		{
			if (gotBadges == null)
				gotBadges = new List<BadgeTag>();
			gotBadges.Add(badge.tag);

			Stats.Statistics stats = ManagerSingleton<Stats.Statistics>.I();
			stats.Log(Stats.ActionType.earnedBadge, 1, null, (int)badge.tag);
			stats.LogAction(Stats.ActionType.earnedAnyBadge);

			if (badge.sparkles > 0)
				InventoryManager.PlayerInv().Add(ItemLibrary.Get().zowie, badge.sparkles, false);

			if (badgeEarned == null)
				badgeEarned = TextObject.Create("Badges/earned", "Badge earned: {0}!");
			string name = GraphicsLibrary.Get().HighlightRichText_Yellow(badge.visualName_obj);
			UI_QueuedAlert.NewAlert_B(badgeEarned.ToString(name), 0.1f, true);
		}
	}
}
