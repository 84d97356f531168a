using Stats;
using static Xunit.Assert;

public class UI_Oobnet_PurchaseTests : G6Test
{
	[Xunit.Fact]
	public void ShowsPriceSupplierOwned_RefusesUnaffordable_BuyPaysGivesLogsRefreshesAlerts()
	{
		var sofa = Item<PlaceableItem>("Big Sofa", 20, ItemTag.furniture);
		items.items = new[] { sofa };
		var shopStock = ShopManager.I().furnitureShop;
		shopStock.availableItems = new[] { new ShopInventory.ShopItem { item = sofa } };
		InventoryManager.I().money = 5;
		ShopView<UI_OobnetFurniture>();
		var shop = Open<UI_OobnetFurniture>();
		shop.Init();
		Pick(shop.list, 0);
		var popup = UI_Oobnet_Purchase.instance;
		var w = popup.purchasePanel;
		Equal(("oobazon.oob/furniture/big-sofa", "Cost: <color=#ff4343>20</color>", "You Have: 5", "An online exclusive!", false), (popup.address, w.priceText.text, w.moneyText.text, w.supplierText.text, On(popup, "own")));
		popup.Buy();
		Equal(("You can't afford this!", 5, 0), (Error(), InventoryManager.I().money, shop.GetOwnedCount(sofa)));
		Press("Cancel");
		False(popup.closing);

		var pack = New<ShopPack>();
		(pack.displayName, pack.items) = ("Manatwee", shopStock.availableItems);
		shopStock.packs = new[] { pack };
		InventoryManager.I().money = 20;
		popup.Init(sofa, shop, 2);
		Equal(("Cost: 20", "Already Owned: 2", "Supplied by Manatwee!", true), (w.priceText.text, w.youOwnAmount.text, w.supplierText.text, On(popup, "own")));
		popup.Buy();
		Equal((0, 1, 1, 1), (InventoryManager.I().money, shop.GetOwnedCount(sofa), Statistics.I().GetCountOfAction(ActionType.buyFromOobnet), Statistics.I().GetCountOfAction(ActionType.buyFurniture)));
		Equal("Already Owned: 1", Str(Row(shop.list, 0), "owned"));
		True(popup.closing && InventoryManager.I().newFurnitureAlert);
		Contains("will be added to your furniture library", UIManager.I().alertQueue[0].msg);
	}
}
