using UnityEngine;
using Xunit;
using Rarity = OobletSpeciesData.SpeciesVariation.Rarity;

public class FigurineItemTests : G0Test
{
	[Fact]
	public void NamedByRarity_FixedShelfScale()
	{
		var bee = New<OobletSpeciesData>();
		(bee.species, bee.visualName) = (OobletSpecies.bee, "Bee");
		data.oobletLibrary.speciesData = new[] { bee };
		var fig = New<FigurineItem>();
		(fig.species, fig.mesh) = (OobletSpecies.bee, Box(Vector3.one * 4));
		foreach (Rarity r in new[] { Rarity.common, Rarity.unusual, Rarity.gleamy })
		{
			fig.rar = r;
			Assert.Equal(r + " Bee figurine", fig.DisplayName());
		}
		Near(Vector3.one * 0.4f, fig.DrawOnSurface(false, 0, 0).localScale);
	}
}
