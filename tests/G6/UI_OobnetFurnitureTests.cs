using Xunit;
using static Xunit.Assert;

public class UI_OobnetFurnitureTests : G6Test
{
	[Fact]
	public void ListsSoldFurniture_InTabs_PickOpensBuy()
	{
		var lamp = Item<PlaceableItem>("lamp", 10, ItemTag.furniture);
		var rug = Item<DecorativeItem>("rug", 10, ItemTag.interiorDecor);
		var chair = Item<PlaceableItem>("chair", 10, ItemTag.exteriorDecor);
		chair.furnitureCategory = PlaceableItem.FurnitureCategory.Rug;
		var all = new CollectableItem[] { lamp, rug, chair, Item<WearableItem>("hat", 10, ItemTag.furniture),
			Item<PlaceableItem>("hidden", 10, ItemTag.furniture, ItemTag.excludeFromOobnet),
			Item<PlaceableItem>("wip", 10, ItemTag.interiorDecor, ItemTag.WIP) };
		items.items = all;
		ShopManager.I().furnitureShop.availableItems = System.Array.ConvertAll(all, i => new ShopInventory.ShopItem { item = i == rug ? null : i });
		Equal(new CollectableItem[] { lamp, rug, chair }, UI_OobnetFurniture.GetAllFurniture());
		ShopView<UI_OobnetFurniture>();
		var shop = Open<UI_OobnetFurniture>();
		shop.Init();
		Equal(("oobazon.oob/furniture", 16), (shop.address, shop.categoryTabs.lbh.uiList.items.Length));
		Equal(new CollectableItem[] { lamp, chair }, shop.currentItemsArray);
		shop.categoryTabs.SelectTab(1);
		Pick(shop.list, 0);
		Equal("chair", UI_Oobnet_Purchase.instance.purchasePanel.nameText.text);
	}
}
