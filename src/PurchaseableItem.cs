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

	public string[] FetchHeaders()
	{
		return new string[] { sellItem.item.DisplayName() };
	}
}
