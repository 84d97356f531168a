using Xunit;

public class UI_OobnetClothesTests : G5Test
{
	public class Cape : WearableItem { }

	static WearableItem Wear(string name, WearableType type, params ItemTag[] tags)
	{
		var w = Item<WearableItem>(name, null, tags);
		w.wearableProperties = new CollectableItem.WearableProperties { wearableType = type };
		return w;
	}

	[Fact]
	public void ListsClothesOnSale_ByCategory()
	{
		WearableItem shirt = Wear("shirt", WearableType.top), pants = Wear("pants", WearableType.bottoms), unsold = Wear("unsold", WearableType.top);
		fullLib.items = new CollectableItem[] { shirt, Item<CollectableItem>("apple"), pants, unsold, Item<Cape>("cape"), Wear("x", 0, ItemTag.excludeFromOobnet), Wear("y", 0, ItemTag.legacyItem), Wear("z", 0, ItemTag.WIP) };
		ShopManager.I().clothingShop.availableItems = System.Array.ConvertAll(fullLib.items, i => new ShopInventory.ShopItem { item = i == unsold ? null : i });
		Assert.Equal(new CollectableItem[] { shirt, pants, unsold }, UI_OobnetClothes.GetAllClothes());
		UI_Oobnet_Purchase.LocalizeStrings();
		InventoryManager.I().SendToClothingInventory(shirt);
		View<UI_OobnetClothes>("", r =>
		{
			var page = r.GetComponent<UI_OobnetClothes>();
			Bind((page.list = List(r, "list", "btn:B :UI_OobnetShopItem")).uiList.sourceItem.GetComponent<UI_OobnetShopItem>());
			(page.categoryTabs = Node(r, "tabs", typeof(UI_Tabs)).GetComponent<UI_Tabs>()).lbh = List(r, "tabs", "label:T");
		});
		var shop = Open<UI_OobnetClothes>(s => s.Init());
		Assert.Equal(("oobazon.oob/clothing", 7, 2, "Sold Out"), (shop.address, shop.categoryTabs.lbh.uiList.items.Length, shop.currentItemsArray.Count, Row(shop.list, 0).GetComponent<UI_OobnetShopItem>().priceText.text));
	}
}
