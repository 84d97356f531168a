using System;
using TileStuff;
using UnityEngine;

/// <summary>
/// The plot on a tilled tile: the seed planted there and how far it has grown. A crop grows a day each night after
/// a watered day (rain, a sprinkler or melting snow water it too), and faster near a coop with ooblets. It does not
/// grow while frozen (a snowy day without a warmer near); after two dry days in a row it wilts, and its next watered
/// day goes to recovering. An ooblet bulb grows an ooblet.
/// </summary>
[Serializable]
public class TileObject_Farm
{
	[NonSerialized] public TileData tile;
	public SeedItem seed;
	public float daysGrown;
	public bool watered;
	public int daysDry;
	public bool frozen;
	public bool melting;
	public bool recovering;
	/// <summary>
	/// Percent more growth a night, from the coops around.
	/// </summary>
	public int growthBonus;

	public TileObject_Farm(TileData tile)
	{
		this.tile = tile;
	}

	public CropData Crop()
	{
		return seed == null ? null : FarmingLibrary.Get().GetCropForSeed(seed);
	}

	public bool IsOobletBulb()
	{
		return seed != null && seed.associatedCrop == WorldItemManager.CropTag.oobletBulb;
	}

	public bool IsRipe()
	{
		return seed != null && GetProgress() >= 1f;
	}

	public bool IsWilted()
	{
		return daysDry >= 2;
	}

	/// <summary>
	/// 0 when just planted (or nothing is), 1 when ripe.
	/// </summary>
	public float GetProgress()
	{
		CropData crop = Crop();
		if (crop == null)
		{
			return 0f;
		}
		float growTime = crop.GrowTimeInDays(seed.oobletRarity);
		return growTime <= 0f ? 1f : Mathf.Clamp01(daysGrown / growTime);
	}

	// ----- the player's actions -----

	/// <summary>
	/// The hoe on bare ground: the tile becomes a plot.
	/// </summary>
	public void HoeAction(PlayerInteraction i)
	{
		i.completeAction += TillSoil;
		i.animationTag = "hoe";
		i.energyCost = JobLibrary.Get().energyCost_harvest;
		i.SetDelay(JobLibrary.Get().plantDuration);
	}

	/// <summary>
	/// The first button on a plot: plant the held seed, water with the held can, harvest what is ripe, or (the hoe
	/// on a growing crop, after asking) till the crop under.
	/// </summary>
	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress != 0)
		{
			return;
		}
		InventoryCell held = i.hotbarItem;
		bool holding = held != null && !held.IsEmpty();
		if (seed == null)
		{
			if (holding && held.template is SeedItem)
			{
				i.completeAction += PlantSeed;
				i.animationTag = "plant";
				i.SetDelay(JobLibrary.Get().plantDuration);
			}
			return;
		}
		if (IsRipe())
		{
			if (!CanTakeHarvest())
			{
				i.completeAction += StaticPickup.CantGet;
				return;
			}
			i.completeAction += HarvestCrop;
			i.animationTag = "harvesting";
			i.energyCost = JobLibrary.Get().energyCost_harvest;
			i.SetDelay(JobLibrary.Get().plantDuration);
			return;
		}
		if (holding && held.template.IsTaggedAs(ItemTag.wateringCan))
		{
			if (!watered && !frozen)
			{
				i.completeAction += WaterCrop;
				i.animationTag = "watering";
				i.energyCost = JobLibrary.Get().energyCost_harvest;
				i.SetDelay(JobLibrary.Get().plantDuration);
			}
			return;
		}
		if (holding && held.ItemNameIs("hoe"))
		{
			i.completeAction += TillOverCrop;
		}
	}

	void TillSoil(PlayerInteraction i)
	{
		tile.status = TileStatus.farm;
		ClearCrop();
		tile.RefreshInteractor();
	}

	void PlantSeed(PlayerInteraction i)
	{
		SeedItem planted = i.hotbarItem.template as SeedItem;
		if (planted == null || seed != null)
		{
			return;
		}
		seed = planted;
		daysGrown = 0f;
		daysDry = 0;
		recovering = false;
		i.hotbarItem.ConsumeAmt(1);
		ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.plantedSeed_specific, 1, planted, (int)planted.associatedCrop);
		tile.RefreshInteractor();
	}

	void WaterCrop(PlayerInteraction i)
	{
		watered = true;
		tile.RefreshInteractor();
	}

	bool CanTakeHarvest()
	{
		if (IsOobletBulb())
		{
			return ManagerSingleton<OobletManager>.I().RoomInPlayerOoblets();
		}
		HarvestedItem harvest = FullItemLibrary.Get().GetCropItem(seed.associatedCrop);
		return harvest != null && InventoryManager.PlayerInv().CanAcceptItem(harvest, Crop().harvestAmount);
	}

	/// <summary>
	/// A ripe crop goes to the pockets; a ripe bulb becomes a new ooblet, who follows the player. The plot stays
	/// tilled.
	/// </summary>
	void HarvestCrop(PlayerInteraction i)
	{
		if (!IsRipe())
		{
			return;
		}
		if (IsOobletBulb())
		{
			ManagerSingleton<OobletManager>.I().RandomFollowBaby(true, seed.associatedOoblet, seed.oobletRarity, 1);
		}
		else
		{
			HarvestedItem harvest = FullItemLibrary.Get().GetCropItem(seed.associatedCrop);
			int amount = Crop().harvestAmount;
			InventoryManager.PlayerInventoryGetItem(harvest, true, 0, amount);
			ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.harvestCrop_specific, amount, harvest, (int)seed.associatedCrop);
		}
		AudioLibrary.Get().harvest.PlayRandom();
		ClearCrop();
		tile.RefreshInteractor();
	}

	/// <summary>
	/// A coop ooblet's harvest pops out by the plot (into the pockets while the player is elsewhere).
	/// </summary>
	public void OobletHarvest()
	{
		PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetCropItem(seed.associatedCrop), Crop().harvestAmount, tile.position, 0.55f, tile.scene);
		ClearCrop();
	}

	/// <summary>
	/// A coop ooblet plants one of the seeds the player gave the coop.
	/// </summary>
	public void OobletPlant(TileObject_Furniture coop)
	{
		ItemLibrary.ItemAndAmount given = Array.Find(coop.oobcoop_assignedSeeds, s => s != null && s.itm is SeedItem && s.amount > 0);
		if (given == null || seed != null)
		{
			return;
		}
		seed = (SeedItem)given.itm;
		given.amount--;
	}

	/// <summary>
	/// The hoe on a growing crop asks first; yes tills the crop under.
	/// </summary>
	void TillOverCrop(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(TileData.tillCropConfirmation.ToString());
		UI_ConfirmationDialog.instance.action += TillCropUnder;
	}

	void TillCropUnder()
	{
		ClearCrop();
		tile.RefreshInteractor();
	}

	void ClearCrop()
	{
		seed = null;
		daysGrown = 0f;
		daysDry = 0;
		recovering = false;
	}

	// ----- the days -----

	/// <summary>
	/// The night: yesterday's water grows the crop (or, for a wilted one, brings it back), then the new day's
	/// weather sets what it starts with.
	/// </summary>
	public void NewDay(GameManager.DayTag weather, bool warmed, bool sprinkled)
	{
		bool recoversToday = false;
		if (seed != null && !frozen)
		{
			if (watered)
			{
				if (IsWilted())
				{
					recoversToday = true;
				}
				else
				{
					daysGrown += 1f + growthBonus / 100f;
				}
				daysDry = 0;
			}
			else
			{
				daysDry++;
			}
		}
		bool wasFrozen = frozen;
		frozen = seed != null && weather == GameManager.DayTag.snowy && !warmed;
		melting = wasFrozen && !frozen;
		recovering = recoversToday;
		watered = weather == GameManager.DayTag.rainy || weather == GameManager.DayTag.stormy || sprinkled || melting;
	}

	// ----- the tooltip -----

	/// <summary>
	/// [mode, header, detail]: a growing crop shows a meter (wet or dry) with the days left, and a word on its
	/// state; a ripe one just its name; a bare plot nothing.
	/// </summary>
	public string[] FetchHeaders()
	{
		CropData crop = Crop();
		if (crop == null)
		{
			return new string[0];
		}
		string name = IsOobletBulb() ? TileData.oobletGrowingHere.ToString() : FullItemLibrary.Get().GetCropItem(seed.associatedCrop).DisplayName();
		if (IsRipe())
		{
			return new string[] { "simple", name };
		}
		TextObject state = null;
		if (frozen)
		{
			state = TileData.frozenLabel;
		}
		else if (melting)
		{
			state = TileData.meltingLabel;
		}
		else if (recovering)
		{
			state = TileData.recoveringLabel;
		}
		else if (IsWilted())
		{
			state = TileData.wiltedLabel;
		}
		else if (!watered)
		{
			state = TileData.dryLabel;
		}
		if (state != null)
		{
			name += " " + state.ToString();
		}
		float daysLeft = crop.GrowTimeInDays(seed.oobletRarity) - daysGrown;
		string mode = watered || frozen ? "progressMeter_wet" : "progressMeter_dry";
		return new string[] { mode, name, NumberLibrary.PrettyFloat(Mathf.Max(0f, daysLeft), true) };
	}
}
