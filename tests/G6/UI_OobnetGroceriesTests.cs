using Xunit;
using static Xunit.Assert;

public class UI_OobnetGroceriesTests : G6Test
{
	[Fact]
	public void ListsFixedItemsFound_PickOpensBuy()
	{
		var milk = Item("4bcee9371a4634362aef44217206d29f");
		var jam = Item("201786afce2cb1049b7afa060310af8f");
		items.items = new[] { Item("other"), jam, milk };
		ShopView<UI_OobnetGroceries>();
		var shop = Open<UI_OobnetGroceries>();
		shop.Init();
		Equal("oobazon.oob/grocery", shop.address);
		Equal(new[] { milk, jam }, shop.currentItemsArray);
		Pick(shop.list, 1);
		Equal(jam.name, UI_Oobnet_Purchase.instance.purchasePanel.nameText.text);
	}
}
