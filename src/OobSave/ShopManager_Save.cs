using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the ShopManager: how many of each item the shops have left. The stock is their packs' items
	/// in order (ShopInventory.Restock), so only the quantities are kept.
	/// </summary>
	[Serializable]
	public class ShopManager_Save : SaveData<ShopManager>
	{
		public int[] hairShop = new int[0];
		public int[] clothingShop = new int[0];
		public int[] furnitureShop = new int[0];

		static int[] Saved(ShopInventory shop)
		{
			return Array.ConvertAll(shop.availableItems ?? new ShopInventory.ShopItem[0], s => s.quantity);
		}

		static void Loaded(ShopInventory shop, int[] quantities)
		{
			for (int i = 0; i < quantities.Length && i < shop.availableItems.Length; i++)
			{
				shop.availableItems[i].quantity = quantities[i];
			}
		}

		public void Save(NewSaveManager sm, ShopManager src)
		{
			sm.SD().listOfShopManager.Add(this);
			hairShop = Saved(src.hairShop);
			clothingShop = Saved(src.clothingShop);
			furnitureShop = Saved(src.furnitureShop);
		}

		public override ShopManager Load(NewSaveManager sm)
		{
			ShopManager dest = ManagerSingleton<ShopManager>.I();
			Loaded(dest.hairShop, hairShop);
			Loaded(dest.clothingShop, clothingShop);
			Loaded(dest.furnitureShop, furnitureShop);
			return dest;
		}
	}
}
