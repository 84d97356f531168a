/*
 * Holds one shared asset of named item references and tables, reached through the static Get.
 * Lookups scan the serialized arrays: recipes are gathered per appliance group and can be filtered
 * by unlock state, and footprints are matched by size. Currencies map to their token items. Static
 * predicates sort an item into seed, accessory, furniture or a building-decor kind by its type,
 * tag or decor data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items and data the code names directly: currencies and tokens, special items, recipes and
/// their appliance groups, pickup meshes and furniture footprints.
/// </summary>
public class ItemLibrary : ScriptableObject
{
	static ItemLibrary loaded;

	/// <summary>
	/// Loads the Resources asset named ItemLibrary on the first call and caches it. If the asset is
	/// missing or is not an ItemLibrary, loaded stays null and every later call tries the load
	/// again.
	/// </summary>
	public static ItemLibrary Get()
	{
		if (loaded == null)
		{
			loaded = Resources.Load("ItemLibrary") as ItemLibrary;
		}
		return loaded;
	}

	public CollectableItem gummy;
	public CollectableItem zowie;
	public CollectableItem gember;
	public CollectableItem halloweenCandy;
	public CollectableItem arcadeTicket;
	public CollectableItem frunbunsToken;
	public CollectableItem mimpinsToken;
	public CollectableItem peaksnubsToken;
	public CollectableItem mossproutsToken;
	public NurnyItem nurny;

	public WateringCanItem wateringCan_level1;
	public WateringCanItem wateringCan_level2;

	public CollectableItem[] oobcoops;
	public CraftingRecipe[] oobCoops_recipes;

	public CraftingRecipe[] allRecipes;
	public RecipeGroupEntry[] recipeGroups;

	public Sprite[] playerSkins;

	public Mesh[] fallenTreeBranches;
	public CollectableItem[] rocks;
	public Mesh[] trashMeshes;

	public ItemFootprintData[] footprints;

	/// <summary>
	/// Pairs an appliance group with recipes, and several entries may share one group.
	/// </summary>
	[Serializable]
	public class RecipeGroupEntry
	{
		public Items.RecipeGroup group;
		public CraftingRecipe[] recipes;
	}

	/// <summary>
	/// How many tiles a placeable covers.
	/// </summary>
	public enum Footprint
	{
		oneByOne,
		oneByTwo,
		twoByTwo,
		twoByThree,
		threeByThree
	}

	[Serializable]
	public class ItemFootprintData
	{
		public Footprint footprint;
		public bool small;
		/// <summary>
		/// Defaults give a one-tile, one-unit-high block when the asset leaves these fields unset.
		/// </summary>
		public Vector2 tiles = Vector2.one;
		public float height = 1f;

		/// <summary>
		/// The size in world units, a tile being one unit square.
		/// </summary>
		public Vector3 GetWorldSize()
		{
			// Tile y becomes world z: tiles (2,3) with height 1.5 give (2, 1.5, 3).
			return new Vector3(tiles.x, height, tiles.y);
		}
	}

	[Serializable]
	public class ItemAndAmount
	{
		public CollectableItem itm;
		public int amount;

		public ItemAndAmount()
		{
		}

		public ItemAndAmount(CollectableItem itm, int amount)
		{
			this.itm = itm;
			this.amount = amount;
		}
	}

	/// <summary>
	/// The recipes made on an appliance; onlyUnlocked keeps those the player has learned.
	/// </summary>
	public CraftingRecipe[] GetRecipeGroup(Items.RecipeGroup group, bool onlyUnlocked = false)
	{
		// Every entry whose group matches adds its recipes, in entry order. A recipe listed twice
		// comes back twice, and a group with no entries gives an empty array rather than null.
		List<CraftingRecipe> found = new List<CraftingRecipe>();
		foreach (RecipeGroupEntry entry in recipeGroups)
		{
			if (entry.group != group)
			{
				continue;
			}
			foreach (CraftingRecipe r in entry.recipes)
			{
				if (!onlyUnlocked || r.IsUnlocked())
				{
					found.Add(r);
				}
			}
		}
		return found.ToArray();
	}

	public ItemFootprintData GetFootprint(Footprint f)
	{
		// The first entry with a matching footprint wins. When none matches, callers get null
		// after a logged warning.
		foreach (ItemFootprintData data in footprints)
		{
			if (data.footprint == f)
			{
				return data;
			}
		}
		Debug.LogWarning("no footprint data for " + f);
		return null;
	}

	/// <summary>
	/// The item a currency is counted in.
	/// </summary>
	public CollectableItem CurrencyToToken(PurchaseHook.Currency currency)
	{
		// Any currency not listed here, for example a value added to the enum later, yields null.
		switch (currency)
		{
			case PurchaseHook.Currency.gummies:
				return gummy;
			case PurchaseHook.Currency.frunbunsToken:
				return frunbunsToken;
			case PurchaseHook.Currency.mimpinsToken:
				return mimpinsToken;
			case PurchaseHook.Currency.peaksnubsToken:
				return peaksnubsToken;
			case PurchaseHook.Currency.mossproutsToken:
				return mossproutsToken;
			case PurchaseHook.Currency.gember:
				return gember;
			case PurchaseHook.Currency.candies:
				return halloweenCandy;
			case PurchaseHook.Currency.arcadeTickets:
				return arcadeTicket;
		}
		return null;
	}

	public bool IsClubhouseToken(CollectableItem item)
	{
		// The null check comes first, so a null item never counts, even if one of the token fields
		// is unassigned.
		return item != null && (item == frunbunsToken || item == mimpinsToken || item == peaksnubsToken || item == mossproutsToken);
	}

	public static bool ItemIsSeed(CollectableItem itm)
	{
		// The is test returns false for null, so this check and the accessory check accept a null
		// item.
		return itm is SeedItem;
	}

	public static bool ItemIsOobletAccessory(CollectableItem itm)
	{
		return itm is OobletAccessory;
	}

	public static bool ItemIsFurniture(CollectableItem itm)
	{
		// This check calls a method on itm, so itm must not be null here.
		return itm.IsTaggedAs(ItemTag.furniture);
	}

	public static bool ItemIsWallpaper(CollectableItem itm)
	{
		return IsDecorOfType(itm, PlayerBuildingDecor.DecorType.innerWalls);
	}

	public static bool ItemIsFlooring(CollectableItem itm)
	{
		return IsDecorOfType(itm, PlayerBuildingDecor.DecorType.flooring);
	}

	public static bool ItemIsPaint(CollectableItem itm)
	{
		return IsDecorOfType(itm, PlayerBuildingDecor.DecorType.outerWalls);
	}

	static bool IsDecorOfType(CollectableItem itm, PlayerBuildingDecor.DecorType type)
	{
		// A decorative item without decorData matches no decor type.
		DecorativeItem decor = itm as DecorativeItem;
		return decor != null && decor.decorData != null && decor.decorData.type == type;
	}
}
