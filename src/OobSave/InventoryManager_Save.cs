using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the InventoryManager: the player's name, gummies and active food effects.
	/// </summary>
	[Serializable]
	public class InventoryManager_Save : SaveData<InventoryManager>
	{
		public string playerName;
		public int money;
		public int[] playerEffectSlots;

		public void Save(NewSaveManager sm, InventoryManager src)
		{
			sm.SD().listOfInventoryManager.Add(this);
			playerName = src.PlayerName;
			money = src.money;
			playerEffectSlots = sm.GetSavedObjects_FromArray(src.playerEffectSlots);
		}

		public override InventoryManager Load(NewSaveManager sm)
		{
			InventoryManager dest = ManagerSingleton<InventoryManager>.I();
			dest.PlayerName = playerName;
			dest.money = money;
			dest.playerEffectSlots = sm.GetLoadedObjects_ToArray<HarvestedItem.PlayerEffect, HarvestedItemPlayerEffect_Save>(playerEffectSlots, sm.SD().listOfHarvestedItemPlayerEffect);
			return dest;
		}
	}
}
