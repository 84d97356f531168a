/*
 * Seed data tied to a crop or an ooblet species. It supplies prices, a name and a description.
 * Ooblet bulb seeds are named from their rarity and species. Other seeds build their description
 * from the crop they grow, looked up through FarmingLibrary and FullItemLibrary.
 */
using UnityEngine;

public class SeedItem : CollectableItem
{
	public WorldItemManager.CropTag associatedCrop;

	public OobletSpecies associatedOoblet;

	public OobletSpeciesData.SpeciesVariation.Rarity oobletRarity;

	public override int BuyPrice(bool discounted = false, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
		// Base 100, or 50 when discounted. MerchantPrice below always uses 50.
		return Price(discounted ? 50 : 100, wantedCurrency);
	}

	public override int MerchantPrice(PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
		return Price(50, wantedCurrency);
	}

	public override string GetDescription(bool appendDetails = true)
	{
		if (associatedCrop == WorldItemManager.CropTag.oobletBulb)
		{
			return "Plant me to grow a new friend!";
		}
		return SeedHelperDesc();
	}

	public override string DisplayName(bool plural = false)
	{
		if (associatedCrop == WorldItemManager.CropTag.oobletBulb)
		{
			// Only three rarities get a localized name such as "common {0} seed". Any other rarity
			// falls through to the base name.
			switch (oobletRarity)
			{
			case OobletSpeciesData.SpeciesVariation.Rarity.common:
				return TextObject.Create("oobletsItem/commonOobletSeed", "common {0} seed").ToString(OobletSpeciesData.Get(associatedOoblet).visualName_obj);
			case OobletSpeciesData.SpeciesVariation.Rarity.gleamy:
				return TextObject.Create("oobletsItem/gleamyOobletSeed", "gleamy {0} seed").ToString(OobletSpeciesData.Get(associatedOoblet).visualName_obj);
			case OobletSpeciesData.SpeciesVariation.Rarity.unusual:
				return TextObject.Create("oobletsItem/unusualOobletSeed", "unusual {0} seed").ToString(OobletSpeciesData.Get(associatedOoblet).visualName_obj);
			}
		}
		return base.DisplayName(plural);
	}

	/// <summary>
	/// Joins the grown crop's description, without its detail lines, to the grow time. It returns
	/// "err" when the crop or its item cannot be found.
	/// </summary>
	public string SeedHelperDesc()
	{
		CropData cropForSeed = FarmingLibrary.Get().GetCropForSeed(this);
		if (cropForSeed != null)
		{
			HarvestedItem cropItem = FullItemLibrary.Get().GetCropItem(cropForSeed.cropTag);
			if (cropItem != null)
			{
				return cropItem.GetDescription(appendDetails: false) + " Takes " + GrowTimeString(richText: true) + " days to grow.";
			}
		}
		return "err";
	}

	public string GrowTimeString(bool richText = false)
	{
		SeedItem seedItem = AsSeed();
		if (seedItem == null)
		{
			return "err";
		}
		// The grow time depends on oobletRarity, and allow_xx_halves allows half-day values.
		string growTime = NumberLibrary.PrettyFloat(FarmingLibrary.Get().GetCropForSeed(seedItem).GrowTimeInDays(oobletRarity), allow_xx_halves: true);
		if (!richText)
		{
			return growTime;
		}
		// Rich text wraps the number in green, for example "<color=#76b532>4</color>".
		return "<color=#76b532>" + growTime + "</color>";
	}
}
