/*
 * Checks the caroot seed's three prices, the grow-time ending of its description and a plural crop
 * seed name, and checks that a bulb is named and described by its ooblet rather than by a crop.
 */
using Xunit;
using static Xunit.Assert;

public class SeedItemTests : SpawnedPlayerTest
{
	[Fact]
	public void NamedAndDescribedByCropOrOoblet()
	{
		var seed = Item<SeedItem>("CarootSeed");
		Equal(new[] { 8, 4, 4 }, new[] { seed.BuyPrice(), seed.BuyPrice(true), seed.MerchantPrice() });
		EndsWith(" Takes <color=#76b532>2.5</color> days to grow.", seed.GetDescription());
		Equal("Sweetiebeetie Seeds", Item("SweetiebeetieSeed").QuantifiedName(3));
		var bulb = Item<SeedItem>("GleamyBeeBulb");
		Equal("gleamy Bee seed", bulb.DisplayName());
		Equal("Plant me to grow a new friend!", bulb.GetDescription());
	}
}
