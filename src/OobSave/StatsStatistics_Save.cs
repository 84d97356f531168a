using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the Statistics: the lifetime count of each action, the items the player has ever owned
	/// (by their UUIDs), the ooblets logged in the almanac and the actions since the last sleep (their items by UUID), which
	/// the day's summary counts.
	/// </summary>
	[Serializable]
	public class StatsStatistics_Save : SaveData<Stats.Statistics>
	{
		public int[] actionTotals = new int[0];
		public string[] ownedItems = new string[0];
		public Stats.LoggedOoblet[] loggedOoblets = new Stats.LoggedOoblet[0];
		public Stats.LoggedAction[] sinceSleep = new Stats.LoggedAction[0];
		public string[] sinceSleepItems = new string[0];

		public void Save(NewSaveManager sm, Stats.Statistics src)
		{
			sm.SD().listOfStatsStatistics.Add(this);
			actionTotals = src.actionTotals.ToArray();
			ownedItems = src.ownedItems.ToArray();
			loggedOoblets = src.loggedOoblets.ToArray();
			sinceSleep = src.loggedActionsSinceSleep.ToArray();
			sinceSleepItems = src.loggedActionsSinceSleep.ConvertAll(a => NewSaveManager.SavedItem(a.item)).ToArray();
		}

		public override Stats.Statistics Load(NewSaveManager sm)
		{
			Stats.Statistics dest = ManagerSingleton<Stats.Statistics>.I();
			dest.actionTotals = new List<int>(actionTotals);
			dest.ownedItems = new List<string>(ownedItems);
			dest.loggedOoblets = new List<Stats.LoggedOoblet>(loggedOoblets);
			for (int i = 0; i < sinceSleep.Length; i++)
				sinceSleep[i].item = NewSaveManager.LoadedItem<CollectableItem>(sinceSleepItems[i]);
			dest.loggedActionsSinceSleep = new List<Stats.LoggedAction>(sinceSleep);
			return dest;
		}
	}
}
