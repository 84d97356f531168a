using UnityEngine;

/// <summary>
/// The town's shops: what each has in stock, and the goods standing on their shelves.
/// </summary>
public class ShopManager : ManagerSingleton<ShopManager>
{
	public ShopInventory hairShop = new ShopInventory();
	public ShopInventory clothingShop = new ShopInventory();
	public ShopInventory furnitureShop = new ShopInventory();

	protected override void Init()
	{
		hairShop.Restock();
		clothingShop.Restock();
		furnitureShop.Restock();
	}

	/// <summary>
	/// How many of item the clothes shop has, -1 when it does not sell it.
	/// </summary>
	public int KibbonbonAvailability(CollectableItem item)
	{
		return clothingShop.Availability(item);
	}

	/// <summary>
	/// How many of item the furniture shop has, -1 when it does not sell it.
	/// </summary>
	public int ManatweeAvailability(CollectableItem item)
	{
		return furnitureShop.Availability(item);
	}

	/// <summary>
	/// The pack of any shop that supplies item; null for an online exclusive.
	/// </summary>
	public ShopPack GetItemSupplier(CollectableItem item)
	{
		ShopPack pack = clothingShop.GetSupplier(item);
		if (pack == null)
		{
			pack = furnitureShop.GetSupplier(item);
		}
		if (pack == null)
		{
			pack = hairShop.GetSupplier(item);
		}
		return pack;
	}

	/// <summary>
	/// A scene has loaded: its shelf spots show their shop's goods in turn, the furniture shop's on the decoration
	/// spots and the clothes shop's on the others.
	/// </summary>
	public void StockShelves()
	{
		int furniture = 0, clothes = 0;
		foreach (PurchaseHook hook in Object.FindObjectsOfType<PurchaseHook>())
		{
			ShopInventory shop = hook.isDecorationItem ? furnitureShop : clothingShop;
			int i = hook.isDecorationItem ? furniture++ : clothes++;
			if (i < shop.availableItems.Length)
			{
				CreateSellable(shop.availableItems[i], hook);
			}
		}
	}

	/// <summary>
	/// Puts the goods for sale on the shelf spot, for the player to interact with; nothing when sold out.
	/// </summary>
	public PurchaseableItem CreateSellable(ShopInventory.ShopItem sellItem, PurchaseHook hook)
	{
		if (sellItem == null || sellItem.item == null || sellItem.quantity == 0)
		{
			return null;
		}
		GameObject shown = sellItem.item.CreateForSaleMesh(sellItem.quantity);
		shown.transform.SetParent(hook.transform, false);
		shown.transform.localPosition = Vector3.zero;
		PurchaseableItem p = shown.AddComponent<PurchaseableItem>();
		p.hook = hook;
		p.sellItem = sellItem;
		shown.AddComponent<Interactable>();
		return p;
	}
}
