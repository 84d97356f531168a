using System;
using UnityEngine;

/// <summary>
/// How a crop grows (FarmingLibrary.crops): the days it takes, by the rarity of the seed, and how it looks as it
/// grows.
/// </summary>
[Serializable]
public class CropData
{
	public WorldItemManager.CropTag cropTag;
	public float growTimeInDays = 2f;
	public float growTimeInDays_unusual = 3f;
	public float growTimeInDays_gleamy = 4f;
	public int harvestAmount = 1;
	/// <summary>
	/// The crop from sprout to ripe; the last one is the ripe crop.
	/// </summary>
	public Mesh[] growthStages = new Mesh[0];

	/// <summary>
	/// Only ooblet bulbs come in rarities; every other seed is common.
	/// </summary>
	public float GrowTimeInDays(OobletSpeciesData.SpeciesVariation.Rarity rarity)
	{
		switch (rarity)
		{
			case OobletSpeciesData.SpeciesVariation.Rarity.unusual:
				return growTimeInDays_unusual;
			case OobletSpeciesData.SpeciesVariation.Rarity.gleamy:
				return growTimeInDays_gleamy;
			default:
				return growTimeInDays;
		}
	}

	/// <summary>
	/// The look of the crop at a growth from 0 (just planted) to 1 (ripe).
	/// </summary>
	public Mesh StageMesh(float progress)
	{
		if (growthStages.Length == 0)
		{
			return null;
		}
		if (progress >= 1f || growthStages.Length == 1)
		{
			return growthStages[growthStages.Length - 1];
		}
		int stage = Mathf.Min(Mathf.FloorToInt(progress * (growthStages.Length - 1)), growthStages.Length - 2);
		return growthStages[Mathf.Max(0, stage)];
	}
}
