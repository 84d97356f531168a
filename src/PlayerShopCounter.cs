using UnityEngine;

/// <summary>
/// The counter of the player's shop: the first button opens the shop for the day, or closes it (the day's summary
/// follows); the second looks through the shop's upgrades.
/// </summary>
public class PlayerShopCounter : MonoBehaviour, IInteractable
{
	/// <summary>
	/// Not while the day's summary is still to be done.
	/// </summary>
	public bool CanBeInteractedWith()
	{
		PlayerShopManager shop = ManagerSingleton<PlayerShopManager>.I();
		return shop.shopIsOpen || shop.shopActuallyClosed;
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			if (ManagerSingleton<PlayerShopManager>.I().shopIsOpen)
			{
				i.completeAction += CloseShop;
			}
			else
			{
				i.completeAction += OpenShop;
			}
		}
		else if (i.btnPress == 1)
		{
			i.completeAction += ShopUpgrades;
		}
	}

	void OpenShop(PlayerInteraction i)
	{
		ManagerSingleton<PlayerShopManager>.I().OpenShop();
	}

	void CloseShop(PlayerInteraction i)
	{
		ManagerSingleton<PlayerShopManager>.I().CloseShop();
	}

	void ShopUpgrades(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_PlayerShopCatalog>().Init();
	}
}
