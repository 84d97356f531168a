/*
 * Checks the clothing shop page. GetAllClothes must include the hat and coat. With the shop
 * stocking the coat and shoes, the page lists only the coat, priced Sold Out since the player owns
 * it. Of the seven category tabs, tab 6 leaves nothing and tab 1 keeps the coat.
 */
using Xunit;

public class UI_OobnetClothesTests : OobletsAndFurnitureTest
{
	[Fact]
	public void ListsClothesOnSale_ByCategory()
	{
		CollectableItem hat = Item("FloppyHat"), coat = Item("WinterCoat");
		Assert.Subset(new System.Collections.Generic.HashSet<CollectableItem>(UI_OobnetClothes.GetAllClothes()), new System.Collections.Generic.HashSet<CollectableItem> { hat, coat });
		ShopManager.I().clothingShop.availableItems = new[] { new ShopInventory.ShopItem { item = coat }, new ShopInventory.ShopItem { item = Item("BouncyShoes") } };
		InventoryManager.I().SendToClothingInventory((WearableItem)coat);
		var shop = Get<UI_OobnetClothes>();
		shop.Init();
		Frames(3);
		Assert.Equal(("oobazon.oob/clothing", 7, 1, "Sold Out"), (shop.address, shop.categoryTabs.lbh.uiList.items.Length, shop.currentItemsArray.Count, Row(shop.list, 0).GetComponent<UI_OobnetShopItem>().priceText.text));
		Click(shop.categoryTabs.lbh, 6);
		Assert.Empty(shop.currentItemsArray);
		Click(shop.categoryTabs.lbh, 1);
		Assert.Equal(coat, Assert.Single(shop.currentItemsArray));
	}
}
