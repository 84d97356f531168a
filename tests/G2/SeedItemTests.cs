using Xunit;
using static Xunit.Assert;

public class SeedItemTests : G2Test
{
	[Fact]
	public void NamedAndDescribedByCropOrOoblet()
	{
		lib.farmingLibrary = New<FarmingLibrary>();
		lib.farmingLibrary.crops = new[] { new CropData { cropTag = WorldItemManager.CropTag.caroot, growTimeInDays = 2.5f } };
		Item<HarvestedItem>("caroot").associatedCrop2 = WorldItemManager.CropTag.caroot;
		var seed = Item<SeedItem>("seed");
		seed.associatedCrop = WorldItemManager.CropTag.caroot;
		seed.dispName_p = "seeds";
		seed.basePrice = 10;
		Equal(new[] { 10, 5, 5 }, new[] { seed.BuyPrice(), seed.BuyPrice(true), seed.MerchantPrice() });
		EndsWith(" Takes <color=#76b532>2.5</color> days to grow.", seed.GetDescription());
		Equal("seeds", seed.QuantifiedName(3));
		seed.associatedCrop = WorldItemManager.CropTag.oobletBulb;
		seed.associatedOoblet = Species().species;
		seed.oobletRarity = OobletSpeciesData.SpeciesVariation.Rarity.gleamy;
		Equal("gleamy bee seed", seed.DisplayName());
		Equal("Plant me to grow a new friend!", seed.GetDescription());
	}
}
