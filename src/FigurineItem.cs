/*
 * Displays an ooblet figurine as a small surface model and names it by species and rarity through
 * localized text.
 */
using UnityEngine;

public class FigurineItem : CollectableItem
{
	public OobletSpecies species;
	public OobletSpeciesData.SpeciesVariation.Rarity rar;

	public override Transform DrawOnSurface(bool inUI, int rot, int index)
	{
		Transform t = base.DrawOnSurface(inUI, rot, index);
		// Replaces the base scale from the bounds with a fixed 0.4.
		t.localScale = Vector3.one * 0.4f;
		return t;
	}

	public override string DisplayName(bool plural = false)
	{
		// Any rarity other than common, gleamy or unusual gives an empty name.
		switch (rar)
		{
			case OobletSpeciesData.SpeciesVariation.Rarity.common:
				return TextObject.Create("oobletsItem/commonFigurine", "common {0} figurine", "").ToString(OobletSpeciesData.Get(species).visualName_obj);
			case OobletSpeciesData.SpeciesVariation.Rarity.gleamy:
				return TextObject.Create("oobletsItem/gleamyFigurine", "gleamy {0} figurine", "").ToString(OobletSpeciesData.Get(species).visualName_obj);
			case OobletSpeciesData.SpeciesVariation.Rarity.unusual:
				return TextObject.Create("oobletsItem/unusualFigurine", "unusual {0} figurine", "").ToString(OobletSpeciesData.Get(species).visualName_obj);
		}
		return "";
	}
}
