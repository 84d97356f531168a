using System;
using System.Collections.Generic;

/// <summary>
/// What one shop has for sale, stocked from its packs.
/// </summary>
[Serializable]
public class ShopInventory
{
	public ShopPack[] packs;
	public ShopItem[] availableItems;

	[Serializable]
	public class ShopItem
	{
		public CollectableItem item;
		/// <summary>
		/// How many are left.
		/// </summary>
		public int quantity = 1;
		public bool onSale;
		public bool multiBuy;

		public ShopItem Copy()
		{
			return (ShopItem)MemberwiseClone();
		}

		public void DepleteBy(int amt)
		{
			quantity = Math.Max(0, quantity - amt);
		}
	}

	/// <summary>
	/// Fills the shop afresh with a copy of every item of its packs.
	/// </summary>
	public void Restock()
	{
		List<ShopItem> stock = new List<ShopItem>();
		if (packs != null)
		{
			foreach (ShopPack pack in packs)
			{
				foreach (ShopItem it in pack.items)
				{
					stock.Add(it.Copy());
				}
			}
		}
		availableItems = stock.ToArray();
	}

	/// <summary>
	/// How many of item the shop has left, or -1 when it does not sell it.
	/// </summary>
	public int Availability(CollectableItem item)
	{
		if (availableItems == null)
		{
			return -1;
		}
		foreach (ShopItem it in availableItems)
		{
			if (it.item == item)
			{
				return it.quantity;
			}
		}
		return -1;
	}

	public ShopPack GetSupplier(CollectableItem item)
	{
		if (packs == null)
		{
			return null;
		}
		foreach (ShopPack pack in packs)
		{
			foreach (ShopItem it in pack.items)
			{
				if (it.item == item)
				{
					return pack;
				}
			}
		}
		return null;
	}
}
