/*
 * Turns the inventory singleton into flat, serializable fields and back. Item references become
 * UUID strings through NewSaveManager.SavedItem and LoadedItem, cell lists become parallel item
 * and amount arrays through Saved and Loaded, and recipes travel by asset name. Effect slots go
 * through the save manager's shared effect records. Load overwrites the existing InventoryManager
 * rather than creating one.
 */
using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the InventoryManager: the player's name, gummies, energy, level, hair and facial hair (by
	/// their UUIDs) and their colours, clothes worn and kept (by their UUIDs), active food effects, pockets (each cell's
	/// item by its UUID, and its amount) and known recipes (by name); the furniture and decor stores, the club tokens and
	/// the wishies, kept as the pockets are; the photo count, the photo library and the wall (its slots by photo UUID); the
	/// HUD's new-furniture alert.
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
		public string[] furniture = new string[0], decor = new string[0], tokens = new string[0], sparklePoints = new string[0];
		public int[] furnitureAmounts = new int[0], decorAmounts = new int[0], tokenAmounts = new int[0], sparklePointsAmounts = new int[0];
		public int photoGUID;
		public InventoryManager.PhotoLibraryPhoto[] photoLibrary = new InventoryManager.PhotoLibraryPhoto[0];
		public string[] photoWall = new string[0];
		public bool newFurnitureAlert;

		/// <summary>
		/// Produces parallel arrays of equal length and order. A null cell saves as SavedItem(null)
		/// with amount 0, and a null list gives two empty arrays, e.g. cells [A×3, null] give
		/// ([SavedItem(A), SavedItem(null)], [3, 0]).
		/// </summary>
		static (string[], int[]) Saved(List<InventoryCell> cells)
		{
			cells = cells ?? new List<InventoryCell>();
			return (cells.ConvertAll(c => NewSaveManager.SavedItem(c == null ? null : c.template)).ToArray(), cells.ConvertAll(c => c == null ? 0 : c.amt).ToArray());
		}

		/// <summary>
		/// Builds one cell per saved entry, in order. amounts must be at least as long as items,
		/// which Saved keeps by writing both arrays from the same cells.
		/// </summary>
		static List<InventoryCell> Loaded(string[] items, int[] amounts)
		{
			List<InventoryCell> cells = new List<InventoryCell>();
			for (int i = 0; i < items.Length; i++)
				cells.Add(new InventoryCell(NewSaveManager.LoadedItem<CollectableItem>(items[i]), amounts[i]));
			return cells;
		}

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
			// Each effect becomes an int from the save manager, and Load turns it back into an
			// effect using listOfHarvestedItemPlayerEffect.
			playerEffectSlots = sm.GetSavedObjects_FromArray(src.playerEffectSlots);
			(items, amounts) = Saved(src.playerInventory.itms);
			(furniture, furnitureAmounts) = Saved(src.furnitureInventory?.itms);
			(decor, decorAmounts) = Saved(src.decorInventory?.itms);
			(tokens, tokenAmounts) = Saved(src.clubhouseTokenInventory?.itms);
			(sparklePoints, sparklePointsAmounts) = Saved(src.sparklePoints == null ? null : new List<InventoryCell> { src.sparklePoints });
			photoGUID = src.photoGUID;
			photoLibrary = src.photoLibrary?.ToArray();
			// An empty wall slot is written as an empty string, so the array keeps every slot's
			// position.
			photoWall = src.photoWall?.ConvertAll(p => p == null ? "" : p.photoUUID).ToArray();
			newFurnitureAlert = src.newFurnitureAlert;
			// Recipes are kept by asset name only.
			recipes = src.unlockedRecipes.ConvertAll(r => r.name).ToArray();
			wornItems = src.wornItems.ConvertAll(NewSaveManager.SavedItem).ToArray();
			clothingInventory = src.clothingInventory.ConvertAll(NewSaveManager.SavedItem).ToArray();
		}

		public override InventoryManager Load(NewSaveManager sm)
		{
			// The fields are assigned in place on the live singleton.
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
			// playerInventory keeps its own container and only its cells are replaced, while the
			// other stores each get a new container.
			dest.playerInventory.itms = Loaded(items, amounts);
			dest.furnitureInventory = new InventoryContainer { itms = Loaded(furniture, furnitureAmounts) };
			dest.decorInventory = new InventoryContainer { itms = Loaded(decor, decorAmounts) };
			dest.clubhouseTokenInventory = new InventoryContainer { itms = Loaded(tokens, tokenAmounts) };
			// sparklePoints is a single cell saved as a one-element list. An empty array means
			// there was none, and it loads as null.
			dest.sparklePoints = sparklePoints.Length == 0 ? null : Loaded(sparklePoints, sparklePointsAmounts)[0];
			dest.photoGUID = photoGUID;
			dest.photoLibrary = new List<InventoryManager.PhotoLibraryPhoto>(photoLibrary);
			// Each slot is looked up by UUID in the library just restored, and a slot with no
			// matching photo comes back null.
			dest.photoWall = new List<InventoryManager.PhotoLibraryPhoto>(Array.ConvertAll(photoWall, u => dest.photoLibrary.Find(p => p.photoUUID == u)));
			dest.newFurnitureAlert = newFurnitureAlert;
			// Only recipes still in allRecipes come back, in allRecipes order rather than unlock
			// order. A saved name missing from the library is dropped.
			dest.unlockedRecipes = new List<CraftingRecipe>(Array.FindAll(ItemLibrary.Get().allRecipes, r => Array.IndexOf(recipes, r.name) >= 0));
			dest.wornItems = new List<WearableItem>(Array.ConvertAll(wornItems, NewSaveManager.LoadedItem<WearableItem>));
			dest.clothingInventory = new List<WearableItem>(Array.ConvertAll(clothingInventory, NewSaveManager.LoadedItem<WearableItem>));
			return dest;
		}
	}
}
