/*
 * Checks that a figurine's name comes from its rarity and species, and that a figurine drawn on a
 * surface has a fixed 0.4 scale.
 */
using UnityEngine;
using Xunit;

public class FigurineItemTests : ScenePathTest
{
	[Fact]
	public void NamedBySpeciesAndRarity_FixedShelfScale()
	{
		FigurineItem bee = Item<FigurineItem>("BeeFigurine"), gleamy = Item<FigurineItem>("GleamyChickadingdingFigurine");
		Assert.Equal(("common Bee figurine", "gleamy Chickadingding figurine"), (bee.DisplayName(), gleamy.DisplayName()));
		Near(Vector3.one * 0.4f, bee.DrawOnSurface(false, 0, 0).localScale);
	}
}
