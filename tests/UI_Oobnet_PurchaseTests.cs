/*
 * Checks the purchase popup for the armchair from the furniture page. With 5 money the price shows
 * red and buy is refused with nothing changed, and Cancel restores the furniture address. With 100
 * money a buy costs 40, leaving 60, and raises owned to 2. It also counts one oobnet and one
 * furniture purchase, refreshes the row, sets the new-furniture alert and queues a message.
 */
using Stats;
using static Xunit.Assert;

public class UI_Oobnet_PurchaseTests : CleanLogTest
{
	[Xunit.Fact]
	public void ShowsPriceAndOwned_RefusesUnaffordable_BuyPaysGivesLogsRefreshesAlerts()
	{
		var chair = FullItemLibrary.Get().GetItem("Armchair");
		ShopManager.I().furnitureShop.availableItems = new[] { new ShopInventory.ShopItem { item = chair } };
		InventoryManager.I().money = 5;
		InventoryManager.PlayerInv().Add(chair, 1);
		Browser();
		Visit("furniture");
		var shop = UI_OobnetFurniture.instance;
		Pick(shop.list, 0);
		var popup = UI_Oobnet_Purchase.instance;
		var w = popup.purchasePanel;
		// The price is red at 5 money and plain once 100 is held.
		Equal(("oobazon.oob/furniture/armchair", "Cost: <color=#ff4343>40</color>", "You Have: 5", "An online exclusive!", "Already Owned: 1", true),
			(UI_OobnetOverlay.instance.addressBar.text, w.priceText.text, w.moneyText.text, w.supplierText.text, w.youOwnAmount.text, On(popup, "own")));
		Tap(popup, "buy");
		Equal(("You can't afford this!", 5, 1), (Error(), InventoryManager.I().money, shop.GetOwnedCount(chair)));
		Press("Cancel");
		True(popup.closing);
		Equal("oobazon.oob/furniture", UI_OobnetOverlay.instance.addressBar.text);

		InventoryManager.I().money = 100;
		Frames(2);
		Pick(shop.list, 0);
		popup = UI_Oobnet_Purchase.instance;
		Equal("Cost: 40", popup.purchasePanel.priceText.text);
		Tap(popup, "buy");
		Equal((60, 2, 1, 1), (InventoryManager.I().money, shop.GetOwnedCount(chair), Statistics.I().GetCountOfAction(ActionType.buyFromOobnet), Statistics.I().GetCountOfAction(ActionType.buyFurniture)));
		// The shop row's owned count refreshes without reopening the page.
		Equal("Already Owned: 2", Str(Row(shop.list, 0), "owned"));
		True(popup.closing && InventoryManager.I().newFurnitureAlert);
		Contains("will be added to your furniture library", UIManager.I().alertQueue[0].msg);
	}
}
