/*
 * Checks the grocery page lists its six fixed items in order, and that picking row 1, milk, opens
 * the purchase popup for it.
 */
using Xunit;
using static Xunit.Assert;

public class UI_OobnetGroceriesTests : CleanLogTest
{
	[Fact]
	public void ListsTheFixedItems_PickOpensBuy()
	{
		Browser();
		Visit("groceries");
		var shop = UI_OobnetGroceries.instance;
		Equal("oobazon.oob/grocery", UI_OobnetOverlay.instance.addressBar.text);
		Equal(new[] { "Flour", "Milk", "Butter", "Eggs", "Sugar", "Honey" }, shop.currentItemsArray.ConvertAll(i => i.dispName));
		Equal("Milk", Str(Row(shop.list, 1), "name"));
		Pick(shop.list, 1);
		Equal("Milk", UI_Oobnet_Purchase.instance.purchasePanel.nameText.text);
	}
}
