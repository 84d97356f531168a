using System;
using System.Collections.Generic;

/// <summary>
/// Machines of a region whose state outlives their scene object.
/// </summary>
public class RegionData
{
	/// <summary>
	/// A reconstitooter's queue: the items put in, the progress on the first one, and the slurry made so far.
	/// Kept in WorldManager.reconstitooters by the identifier of its machine.
	/// </summary>
	[Serializable]
	public class ReconstitooterData
	{
		[Serializable]
		public class ProcessingItem
		{
			public CollectableItem item;
			public int slurryValue;
		}

		public string identifier;
		public List<ProcessingItem> processingItems = new List<ProcessingItem>();
		public int currentItem_progress;
		public int slurry;

		public event Action OnProcessItem;
		public event Action OnAddSlurry;

		public static ReconstitooterData Get(string identifier)
		{
			List<ReconstitooterData> all = ManagerSingleton<WorldManager>.I().reconstitooters;
			for (int i = 0; i < all.Count; i++)
			{
				if (all[i].identifier == identifier)
					return all[i];
			}
			return null;
		}

		public static ReconstitooterData Add(string identifier)
		{
			ReconstitooterData data = new ReconstitooterData();
			data.identifier = identifier;
			ManagerSingleton<WorldManager>.I().reconstitooters.Add(data);
			return data;
		}

		public void AddItem(CollectableItem item, int slurryValue)
		{
			processingItems.Add(new ProcessingItem { item = item, slurryValue = slurryValue });
		}

		/// <summary>
		/// Works on the queue: each finished item turns into its slurry value.
		/// </summary>
		public void Process(int amount)
		{
			while (amount > 0 && processingItems.Count > 0)
			{
				ProcessingItem current = processingItems[0];
				int needed = current.slurryValue - currentItem_progress;
				if (amount < needed)
				{
					currentItem_progress += amount;
					OnProcessItem?.Invoke();
					return;
				}
				amount -= needed;
				currentItem_progress = 0;
				processingItems.RemoveAt(0);
				slurry += current.slurryValue;
				OnAddSlurry?.Invoke();
			}
		}
	}
}
