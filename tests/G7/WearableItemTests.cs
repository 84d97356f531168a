using Xunit;
using static Xunit.Assert;
using static WearableItem.ClothingCategory;

public class WearableItemTests : G7Legacy
{
	[Fact]
	public void Categories()
	{
		var shirt = Wear("shirt", WearableType.top);
		var outfit = Wear("outfit", WearableType.top, true);
		True(shirt.IsShirt() && !shirt.IsOutfit() && shirt.IsClothing() && outfit.IsOutfit() && !outfit.IsShirt());
		True(Wear("bag", WearableType.backpack).IsGivenCategory(Backpack) && Wear("face", WearableType.face).IsGivenCategory(Accessory));
		False(shirt.IsGivenCategory(NotApplicable));
	}

	[Fact]
	public void ABackpack_DescribesItsBonus()
	{
		var bag = Wear("bag", WearableType.backpack, false, 4);
		InventoryManager.I().SendToClothingInventory(Wear("big", WearableType.backpack, false, 6));
		Equal("Adds 6 additional inventory slots when wearing any bag or backpack.", bag.GetDescription());
		InventoryManager.I().clothingInventory.Clear();
		Equal("Adds 1 additional inventory slot when wearing any bag or backpack.", Wear("b", WearableType.backpack, false, 1).GetDescription());
		StartsWith("Adds 100 additional", Wear("b", WearableType.backpack, false, 150).GetDescription());
		Equal("", Wear("top", WearableType.top, false, 5).GetDescription());
	}

	[Fact]
	public void BuyingTheBundle_GivesItsPartner()
	{
		var partner = Item<CollectableItem>("partner");
		partner.referenceUUID = "96b98e818e734d44fbbc845c4eba8a65";
		Lib<FullItemLibrary>().items = new CollectableItem[] { partner };
		var bundle = Wear("bundle", WearableType.top);
		Wear("other", WearableType.top).OnBuy();
		False(InventoryManager.PlayerInv().HasItem(partner));
		bundle.referenceUUID = "438d6282ac14f874a88110451ef43ae3";
		bundle.OnBuy();
		True(InventoryManager.PlayerInv().HasItem(partner));
	}
}
