using Xunit;
using static Xunit.Assert;

public class RecipeItemTests : G2Test
{
	[Fact]
	public void NamedAndDescribedByItsOutput()
	{
		var recipe = Item<RecipeItem>("carootCakeRecipe");
		Equal("caroot cake recipe", recipe.QuantifiedName(2));
		Equal(Item("carootCake").GetDescription(), recipe.GetDescription());
		Equal(30, recipe.BuyPrice(true));
	}
}
