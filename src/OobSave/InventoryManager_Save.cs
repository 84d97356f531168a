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
			hair = src.hair == null ? "" : src.hair.referenceUUID;
			facialHair = src.facialHair == null ? "" : src.facialHair.referenceUUID;
			hairColor = src.hairColor;
			facialHairColour = src.facialHairColour;
			playerEffectSlots = sm.GetSavedObjects_FromArray(src.playerEffectSlots);
			items = src.playerInventory.itms.ConvertAll(c => c == null || c.template == null ? "" : c.template.referenceUUID).ToArray();
			amounts = src.playerInventory.itms.ConvertAll(c => c == null ? 0 : c.amt).ToArray();
			recipes = src.unlockedRecipes.ConvertAll(r => r.name).ToArray();
			wornItems = src.wornItems.ConvertAll(w => w.referenceUUID).ToArray();
			clothingInventory = src.clothingInventory.ConvertAll(w => w.referenceUUID).ToArray();
		}

		public override InventoryManager Load(NewSaveManager sm)
		{
			InventoryManager dest = ManagerSingleton<InventoryManager>.I();
			dest.PlayerName = playerName;
			dest.money = money;
			dest.currentPlayerEnergy = currentPlayerEnergy;
			dest.playerLevel = playerLevel;
			dest.playerXP = playerXP;
			dest.hair = string.IsNullOrEmpty(hair) ? null : FullItemLibrary.Get().GetItemByUUID(hair) as HairMeshItem;
			dest.facialHair = string.IsNullOrEmpty(facialHair) ? null : FullItemLibrary.Get().GetItemByUUID(facialHair) as HairMeshItem;
			dest.hairColor = hairColor;
			dest.facialHairColour = facialHairColour;
			dest.playerEffectSlots = sm.GetLoadedObjects_ToArray<HarvestedItem.PlayerEffect, HarvestedItemPlayerEffect_Save>(playerEffectSlots, sm.SD().listOfHarvestedItemPlayerEffect);
			for (int i = 0; i < items.Length && i < dest.playerInventory.itms.Count; i++)
			{
				dest.playerInventory.itms[i] = new InventoryCell(string.IsNullOrEmpty(items[i]) ? null : FullItemLibrary.Get().GetItemByUUID(items[i]), amounts[i]);
			}
			dest.unlockedRecipes = new List<CraftingRecipe>(Array.FindAll(ItemLibrary.Get().allRecipes, r => Array.IndexOf(recipes, r.name) >= 0));
			dest.wornItems = new List<WearableItem>(Array.ConvertAll(wornItems, id => FullItemLibrary.Get().GetItemByUUID(id) as WearableItem));
			dest.clothingInventory = new List<WearableItem>(Array.ConvertAll(clothingInventory, id => FullItemLibrary.Get().GetItemByUUID(id) as WearableItem));
			return dest;
		}
	}
}
