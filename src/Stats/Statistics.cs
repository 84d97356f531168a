using System.Collections.Generic;
using UnityEngine;

namespace Stats
{
	/// <summary>
	/// Counts what the player does: lifetime totals per action, the actions since the last sleep (for the day
	/// summary), the items the player has ever owned, and the ooblets logged in the almanac.
	/// </summary>
	public class Statistics : ManagerSingleton<Statistics>
	{
		public List<int> actionTotals = new List<int>();
		public List<LoggedAction> loggedActionsSinceSleep = new List<LoggedAction>();
		public List<BattleMove_New> battleMovesUsedToday = new List<BattleMove_New>();
		public List<string> ownedItems = new List<string>();
		public List<LoggedOoblet> loggedOoblets = new List<LoggedOoblet>();

		public void LogAction(ActionType action, int number = 1)
		{
			Log(action, number, null, 0);
		}

		/// <summary>
		/// A wild item picked up in the current region; details holds the region's scene tag.
		/// </summary>
		public void LogForageable_CurRegion(int quantity, CollectableItem item)
		{
			int region = (int)ServiceSingleton<GameManager>.I().WhatSceneAreWeIn();
			Log(ActionType.forageableCollected_specific, quantity, item, region);
		}

		/// <summary>
		/// Same action, item and details since the last sleep add up in one entry. A new total may earn a badge.
		/// </summary>
		public void Log(ActionType action, int number, CollectableItem item, int details)
		{
			int index = (int)action;
			while (actionTotals.Count <= index)
				actionTotals.Add(0);
			actionTotals[index] += number;
			ManagerSingleton<QuestManager>.I().ActionLogged(action, number, item, details);
			ManagerSingleton<Badges.BadgeManager>.I().CheckBadges();

			if (loggedActionsSinceSleep == null)
				loggedActionsSinceSleep = new List<LoggedAction>();
			for (int i = 0; i < loggedActionsSinceSleep.Count; i++)
			{
				LoggedAction la = loggedActionsSinceSleep[i];
				if (la.actionType == action && la.item == item && la.details == details)
				{
					la.number += number;
					return;
				}
			}
			loggedActionsSinceSleep.Add(new LoggedAction { actionType = action, item = item, details = details, number = number });
		}

		public int GetCountOfAction(ActionType action)
		{
			int index = (int)action;
			return index < actionTotals.Count ? actionTotals[index] : 0;
		}

		public int GetCountOfAction_SinceSleep(ActionType action)
		{
			int total = 0;
			if (loggedActionsSinceSleep == null) return 0;
			for (int i = 0; i < loggedActionsSinceSleep.Count; i++)
			{
				if (loggedActionsSinceSleep[i].actionType == action)
					total += loggedActionsSinceSleep[i].number;
			}
			return total;
		}

		public void LogCollectionOfItem(CollectableItem item, int amount = 1)
		{
			if (item == null || amount <= 0) return;
			if (!ownedItems.Contains(item.referenceUUID))
				ownedItems.Add(item.referenceUUID);
		}

		public bool PlayerHasOwnedThis(CollectableItem item)
		{
			return item != null && ownedItems.Contains(item.referenceUUID);
		}

		public LoggedOoblet GetLoggedOoblet(OobletSpecies species)
		{
			for (int i = 0; i < loggedOoblets.Count; i++)
			{
				if (loggedOoblets[i].species == species)
					return loggedOoblets[i];
			}
			return null;
		}
	}
}
