/*
 * Tests wearable items from the full item library. It checks category queries, a backpack
 * description whose slot count is not fixed to that backpack, and bundle purchases that deliver a
 * partner item to the clothing inventory.
 */
using Xunit;
using static WearableItem.ClothingCategory;
using static Xunit.Assert;

public class WearableItemTests : SceneObjectTest
{
	static WearableItem Wear(string name) => (WearableItem)FullItemLibrary.Get().GetItem(name);

	[Fact]
	public void Categories()
	{
		var top = Wear("PajamaTop");
		True(top.IsShirt() && !top.IsOutfit() && top.IsClothing() && Wear("PajamaBottoms").IsGivenCategory(Pants));
		True(Wear("Satchel").IsGivenCategory(Backpack) && Wear("FloppyHat").IsGivenCategory(Accessory));
		False(top.IsGivenCategory(NotApplicable));
	}

	[Fact]
	public void ABackpack_DescribesItsBonus()
	{
		var satchel = Wear("Satchel");
		Equal("Adds 4 additional inventory slots when wearing any bag or backpack.", satchel.GetDescription());
		// After the hiking pack goes to the clothing inventory, the satchel's own description
		// reads 6 slots instead of 4.
		InventoryManager.I().SendToClothingInventory(Wear("HikingPack"));
		Equal("Adds 6 additional inventory slots when wearing any bag or backpack.", satchel.GetDescription());
		// An item that is not a backpack gives an empty description.
		Equal("", Wear("PajamaTop").GetDescription());
	}

	[Fact]
	public void BuyingTheBundle_GivesItsPartner()
	{
		var partner = Wear("PajamaBottoms");
		Wear("Satchel").OnBuy();
		// Buying the satchel adds no pajama bottoms; only buying the pajama top does.
		Equal(0, InventoryManager.I().clothingInventory.FindAll(w => w == partner).Count);
		Wear("PajamaTop").OnBuy();
		Contains(partner, InventoryManager.I().clothingInventory);
	}
}
