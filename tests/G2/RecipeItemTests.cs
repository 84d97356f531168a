using Xunit;
using static Xunit.Assert;

public class RecipeItemTests : G2Test
{
	[Fact]
	public void NamedAndDescribedByItsOutput()
	{
		var pie = Item<HarvestedItem>("pie");
		pie.description = "Yum.";
		var recipe = Item<RecipeItem>("pieRecipe");
		recipe.recipe = New<CraftingRecipe>();
		recipe.recipe.outItem = new CraftingRecipe.ProcessorRecipeItem { itm = pie };
		recipe.basePrice = 30;
		Equal("pie recipe", recipe.QuantifiedName(2));
		Equal(pie.GetDescription(), recipe.GetDescription());
		Equal(30, recipe.BuyPrice(true));
	}
}
