/*
 * Recipe item whose name and description come from the crafted output item.
 */
using UnityEngine;

public class RecipeItem : CollectableItem
{
	public CraftingRecipe recipe;

	public override string DisplayName(bool plural = false)
	{
		// Always singular: the plural flag is ignored and " recipe" is appended.
		return recipe.outItem.itm.DisplayName() + " recipe";
	}

	public override string GetDescription(bool appendDetails = true)
	{
		return recipe.outItem.itm.GetDescription(appendDetails);
	}

	public override int BuyPrice(bool discounted = false, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
		// Fixed base of 100 with no discount, unlike seeds and furniture.
		return Price(100, wantedCurrency);
	}

	/// <summary>
	/// Empty override, so no special mesh handling is applied to recipes.
	/// </summary>
	public override void SpecialMeshRender(GameObject renderedMesh)
	{
	}
}
