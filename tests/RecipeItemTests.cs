/*
 * A recipe card takes its name and description from the dish it makes and costs 30 to buy; the
 * name stays singular even for a quantity of 2.
 */
using Xunit;
using static Xunit.Assert;

public class RecipeItemTests : SpawnedPlayerTest
{
	[Fact]
	public void NamedAndDescribedByItsOutput()
	{
		var recipe = Item<RecipeItem>("CarootSoupRecipeCard");
		Equal("Caroot Soup recipe", recipe.QuantifiedName(2));
		Equal(Item("CarootSoup").GetDescription(), recipe.GetDescription());
		Equal(30, recipe.BuyPrice(true));
	}
}
