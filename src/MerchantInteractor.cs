/*
 * Lets the player sell the held stack to the assigned merchant. DetermineAction attaches Sell only
 * for button 0. Sell refuses with an error tip when the merchant does not buy the template;
 * otherwise it credits MerchantPrice to money, logs earnings and one sale, and takes one item.
 * FetchHeaders shows the sell prompt only for an item the merchant would buy.
 */
using UnityEngine;

/// <summary>
/// A merchant's counter: the player sells the held stack, one item a time, at the merchant price.
/// </summary>
public class MerchantInteractor : MonoBehaviour, IInteractable
{
	public MerchantData merchant;

	static TextObject sellHeader;
	static TextObject wontBuy;

	/// <summary>
	/// Must run before Sell or FetchHeaders, since both read these static texts.
	/// </summary>
	public static void LocalizeStrings()
	{
		sellHeader = TextObject.Create("UI_General/merchantSell", "sell {0}", "");
		wontBuy = TextObject.Create("UI_General/merchantWontBuy", "I don't buy that!", "");
	}

	public bool CanBeInteractedWith()
	{
		return merchant != null;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			// Sell is only subscribed here, and it runs when the interaction completes.
			i.completeAction += Sell;
		}
	}

	void Sell(PlayerInteraction i)
	{
		InventoryCell held = i.hotbarItem;
		if (held == null || held.IsEmpty())
		{
			return;
		}
		if (!merchant.Buys(held.template))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(wontBuy.ToString());
			return;
		}
		// The price and logs use held.template before ConsumeOne removes the item. Each call sells
		// exactly one, so a stack of 5 at price 10 needs five interactions for 50.
		int price = held.template.MerchantPrice();
		ManagerSingleton<InventoryManager>.I().money += price;
		ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.moneyEarned, price);
		ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.sellItem_specific, 1, held.template, 0);
		held.ConsumeOne();
	}

	public string[] FetchHeaders()
	{
		// Reads the selected hotbar cell from InventoryManager, while Sell uses the cell carried
		// by the interaction.
		InventoryCell held = ManagerSingleton<InventoryManager>.I().SelectedHotbarItem();
		if (held == null || held.IsEmpty() || !merchant.Buys(held.template))
		{
			return new string[] { };
		}
		return new string[] { sellHeader.ToString(held.template.DisplayName()) };
	}
}
