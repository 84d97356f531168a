using Xunit;
using static Xunit.Assert;

public class SeedItemTests : G2Test
{
	[Fact]
	public void NamedAndDescribedByCropOrOoblet()
	{
		var seed = Item<SeedItem>("carootSeed");
		Equal(new[] { 10, 5, 5 }, new[] { seed.BuyPrice(), seed.BuyPrice(true), seed.MerchantPrice() });
		EndsWith(" Takes <color=#76b532>2.5</color> days to grow.", seed.GetDescription());
		Equal("caroot seeds", seed.QuantifiedName(3));
		var bulb = Item<SeedItem>("gleamyBeeBulb");
		Equal("gleamy Bee seed", bulb.DisplayName());
		Equal("Plant me to grow a new friend!", bulb.GetDescription());
	}
}
