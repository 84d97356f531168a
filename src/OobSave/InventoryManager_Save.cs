using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the InventoryManager: the player's name, gummies, energy, level, hair and facial hair (by
	/// their UUIDs) and their colours, clothes worn and kept (by their UUIDs), active food effects, pockets (each cell's
	/// item by its UUID, and its amount) and known recipes (by name).
	/// </summary>
	[Serializable]
	public class InventoryManager_Save : SaveData<InventoryManager>
	{
		public string playerName;
		public int money;
		public float currentPlayerEnergy;
		public int playerLevel;
		public float playerXP;
		public string hair = "";
		public string facialHair = "";
		public int hairColor;
		public int facialHairColour;
		public int[] playerEffectSlots;
		public string[] items = new string[0];
		public int[] amounts = new int[0];
		public string[] recipes = new string[0];
		public string[] wornItems = new string[0];
		public string[] clothingInventory = new string[0];

		public void Save(NewSaveManager sm, InventoryManager src)
		{
			sm.SD().listOfInventoryManager.Add(this);
			playerName = src.PlayerName;
			money = src.money;
			currentPlayerEnergy = src.currentPlayerEnergy;
			playerLevel = src.playerLevel;
			playerXP = src.playerXP;
			hair = NewSaveManager.SavedItem(src.hair);
			facialHair = NewSaveManager.SavedItem(src.facialHair);
			hairColor = src.hairColor;
			facialHairColour = src.facialHairColour;
			playerEffectSlots = sm.GetSavedObjects_FromArray(src.playerEffectSlots);
			items = src.playerInventory.itms.ConvertAll(c => NewSaveManager.SavedItem(c == null ? null : c.template)).ToArray();
			amounts = src.playerInventory.itms.ConvertAll(c => c == null ? 0 : c.amt).ToArray();
			recipes = src.unlockedRecipes.ConvertAll(r => r.name).ToArray();
			wornItems = src.wornItems.ConvertAll(NewSaveManager.SavedItem).ToArray();
			clothingInventory = src.clothingInventory.ConvertAll(NewSaveManager.SavedItem).ToArray();
		}

		public override InventoryManager Load(NewSaveManager sm)
		{
			InventoryManager dest = ManagerSingleton<InventoryManager>.I();
			dest.PlayerName = playerName;
			dest.money = money;
			dest.currentPlayerEnergy = currentPlayerEnergy;
			dest.playerLevel = playerLevel;
			dest.playerXP = playerXP;
			dest.hair = NewSaveManager.LoadedItem<HairMeshItem>(hair);
			dest.facialHair = NewSaveManager.LoadedItem<HairMeshItem>(facialHair);
			dest.hairColor = hairColor;
			dest.facialHairColour = facialHairColour;
			dest.playerEffectSlots = sm.GetLoadedObjects_ToArray<HarvestedItem.PlayerEffect, HarvestedItemPlayerEffect_Save>(playerEffectSlots, sm.SD().listOfHarvestedItemPlayerEffect);
			for (int i = 0; i < items.Length && i < dest.playerInventory.itms.Count; i++)
			{
				dest.playerInventory.itms[i] = new InventoryCell(NewSaveManager.LoadedItem<CollectableItem>(items[i]), amounts[i]);
			}
			dest.unlockedRecipes = new List<CraftingRecipe>(Array.FindAll(ItemLibrary.Get().allRecipes, r => Array.IndexOf(recipes, r.name) >= 0));
			dest.wornItems = new List<WearableItem>(Array.ConvertAll(wornItems, NewSaveManager.LoadedItem<WearableItem>));
			dest.clothingInventory = new List<WearableItem>(Array.ConvertAll(clothingInventory, NewSaveManager.LoadedItem<WearableItem>));
			return dest;
		}
	}
}
