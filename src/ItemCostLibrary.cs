using System;
using UnityEngine;

/// <summary>
/// Item prices: the gummy price of an item comes from this table when it lists the item, else from
/// the item's base price; a price in another currency comes from the item's own cost list.
/// </summary>
public class ItemCostLibrary : ScriptableObject
{
	[Serializable]
	public class ItemCost
	{
		public CollectableItem item;
		public float cost;
	}

	public ItemCost[] costs;

	/// <summary>
	/// The base cost of item in currency; 0 when the item has no cost in that currency.
	/// </summary>
	public static float GetItemCost(CollectableItem item, PurchaseHook.Currency currency)
	{
		if (currency != PurchaseHook.Currency.gummies)
		{
			if (item.otherCurrencyCosts != null)
			{
				foreach (CollectableItem.AltCostEntry entry in item.otherCurrencyCosts)
				{
					if (entry.currencyType == currency)
					{
						return entry.cost;
					}
				}
			}
			return 0f;
		}
		DataLibrary data = DataLibrary.Get();
		ItemCostLibrary lib = data != null ? data.itemCostLibrary : null;
		if (lib != null && lib.costs != null)
		{
			foreach (ItemCost c in lib.costs)
			{
				if (c.item == item)
				{
					return c.cost;
				}
			}
		}
		return item.basePrice;
	}
}
