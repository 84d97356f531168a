/*
 * Checks the furniture shop page in the browser. GetAllFurniture must include the armchair and
 * round rug but not milk. With the shop stocking both, the page shows 16 tabs and both items, tab
 * 1 narrows it to the rug, and picking a row opens the purchase popup for it.
 */
using Xunit;
using static Xunit.Assert;

public class UI_OobnetFurnitureTests : CleanLogTest
{
	[Fact]
	public void ListsSoldFurniture_InTabs_PickOpensBuy()
	{
		CollectableItem chair = FullItemLibrary.Get().GetItem("Armchair"), rug = FullItemLibrary.Get().GetItem("RoundRug");
		var furniture = UI_OobnetFurniture.GetAllFurniture();
		True(furniture.Contains(chair) && furniture.Contains(rug) && !furniture.Contains(FullItemLibrary.Get().GetItem("Milk")));
		ShopManager.I().furnitureShop.availableItems = new[] { new ShopInventory.ShopItem { item = chair }, new ShopInventory.ShopItem { item = rug } };
		Browser();
		Visit("furniture");
		var shop = UI_OobnetFurniture.instance;
		Equal(("oobazon.oob/furniture", 16), (UI_OobnetOverlay.instance.addressBar.text, shop.categoryTabs.lbh.uiList.items.Length));
		Equal(new[] { chair, rug }, shop.currentItemsArray);
		Pick(shop.categoryTabs.lbh, 1);
		Equal(new[] { rug }, shop.currentItemsArray);
		Pick(shop.list, 0);
		Equal("Round Rug", UI_Oobnet_Purchase.instance.purchasePanel.nameText.text);
	}
}
