using UnityEngine;

/// <summary>
/// An item for sale standing on a shop shelf; interacting with it opens the purchase dialog.
/// </summary>
public class PurchaseableItem : MonoBehaviour, IInteractable
{
	public PurchaseHook hook;
	public ShopInventory.ShopItem sellItem;

	public bool CanBeInteractedWith()
	{
		return sellItem != null && sellItem.quantity != 0;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += Buy;
		}
	}

	void Buy(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_Purchase_New2>().Init(this);
	}

	/// <summary>
	/// The HUD's header: the currency as its mode, the item's name, and its price in that currency.
	/// </summary>
	public string[] FetchHeaders()
	{
		PurchaseHook.Currency currency = hook != null ? hook.currency : PurchaseHook.Currency.gummies;
		return new string[] { currency.ToString(), sellItem.item.DisplayName(), sellItem.item.BuyPrice(sellItem.onSale, currency).ToString() };
	}
}
