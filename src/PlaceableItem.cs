/*
 * Data for items that can be placed in the world, such as furniture, coops and containers.
 * RenderInWorld builds the scene object: it picks the mesh or prefab, sets the transform, adds
 * navigation blocking, and wires the interactor to the furniture tile data. The object then
 * refreshes its surface contents and lamp state. Tag checks for sprinkler, warmer and harvester
 * are cached per instance, and container sizes are parsed from a "columns x rows" string.
 */
using System;
using TileStuff;
using UnityEngine;
using UnityEngine.AI;

public class PlaceableItem : CollectableItem
{
	[Serializable]
	public class SurfaceProperties
	{
		/// <summary>
		/// Points on the item's surface, with hookDirection giving a matching UI direction for
		/// each.
		/// </summary>
		public Vector3[] hooks;

		public float sizeMultiplierInUI;

		public SurfaceUIDirections[] hookDirection;

		public bool vertical;
	}

	public enum PlaceableLayer
	{
		normal,
		rug,
		wall
	}

	public enum FurnitureCategory
	{
		NotApplicable,
		Rug,
		Bed,
		Lamp,
		Chair,
		Decoration,
		Plants,
		Table,
		Bookshelf,
		Chest,
		Sofa,
		Cabinet,
		Kitchen
	}

	public enum SurfaceUIDirections
	{
		Up,
		Right,
		Down,
		Left
	}

	public string fromOldSpreadsheet;

	public Vector3[] areaOfEffect;

	public bool usesPrefab;

	public GameObject prefab;

	public string containerSize_str;

	public float placeable_scaleMultiplier = 1f;

	public bool isObstacle;

	public Vector3 obstacleScaler = new Vector3(1f, 1f, 1f);

	public ItemLibrary.Footprint size_n;

	public Items.RecipeGroup recipeGroup;

	public int oobcoopLevel;

	public PlaceableLayer layer;

	public bool enviromentalMat;

	public SurfaceProperties surfaceProperties;

	/// <summary>
	/// These flags cache their tag check the first time it runs, so tag changes made afterwards are
	/// not seen by IsSprinkler, IsAutoWarmer or IsAutoHarvester.
	/// </summary>
	private bool hasCachedSprinklerTag;

	private bool cachedIsSprinklerTag;

	private bool hasCachedWarmerTag;

	private bool cachedIsWarmerTag;

	private bool hasCachedHarvesteerTag;

	private bool cachedIsHarvesterTag;

	public OobletJobType[] possibleJobs;

	public FurnitureCategory furnitureCategory;

	public bool IsSprinkler()
	{
		if (!hasCachedSprinklerTag)
		{
			cachedIsSprinklerTag = IsTaggedAs(ItemTag.sprinkler);
			hasCachedSprinklerTag = true;
		}
		return cachedIsSprinklerTag;
	}

	public bool IsAutoWarmer()
	{
		if (!hasCachedWarmerTag)
		{
			cachedIsWarmerTag = IsTaggedAs(ItemTag.autoWarmer);
			hasCachedWarmerTag = true;
		}
		return cachedIsWarmerTag;
	}

	public bool IsAutoHarvester()
	{
		if (!hasCachedHarvesteerTag)
		{
			cachedIsHarvesterTag = IsTaggedAs(ItemTag.autoHarvester);
			hasCachedHarvesteerTag = true;
		}
		return cachedIsHarvesterTag;
	}

	/// <summary>
	/// Furniture uses a fixed base of 100, or 50 when discounted. Other placeables use the
	/// inherited price.
	/// </summary>
	public override int BuyPrice(bool discounted = false, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
		if (IsTaggedAs(ItemTag.furniture))
		{
			return Price(discounted ? 50 : 100, wantedCurrency);
		}
		return base.BuyPrice(discounted, wantedCurrency);
	}

	/// <summary>
	/// Parses "WxH" by splitting on 'x', so "4x3" gives 12 slots. An empty string gives 0. Text
	/// that is not numeric makes int.Parse throw.
	/// </summary>
	public int ContainerSize()
	{
		if (string.IsNullOrEmpty(containerSize_str))
		{
			return 0;
		}
		string[] dimensions = containerSize_str.Split("x"[0]);
		return int.Parse(dimensions[0]) * int.Parse(dimensions[1]);
	}

	/// <summary>
	/// Only the first number is read, so "4x3" gives 4 columns. An empty string gives 1.
	/// </summary>
	public int ContainerColumns()
	{
		if (string.IsNullOrEmpty(containerSize_str))
		{
			return 1;
		}
		return int.Parse(containerSize_str.Split("x"[0])[0]);
	}

	/// <summary>
	/// Furniture never falls through to the base text. A container shows its slot count in green,
	/// and other furniture shows nothing.
	/// </summary>
	public override string GetDescription(bool appendDetails = true)
	{
		if (IsTaggedAs(ItemTag.furniture))
		{
			if (IsTaggedAs(ItemTag.container))
			{
				string slotCount = "<color=#76b532>" + ContainerSize() + "</color>";
				return CollectableItem.containerDesc.ToString(slotCount);
			}
			return "";
		}
		if (IsTaggedAs(ItemTag.oobcoop))
		{
			return CollectableItem.oobcoopDesc.ToString();
		}
		return base.GetDescription(appendDetails);
	}

	public GameObject RenderInWorld(Vector3 pos, int rot, TileObject_Furniture furnData)
	{
		// rot counts quarter turns about the vertical axis, so rot 3 gives 270 degrees.
		Quaternion rotation = Quaternion.Euler(0f, rot * 90, 0f);
		Material material = (enviromentalMat ? GraphicsLibrary.Get().environmentSwatch : GraphicsLibrary.Get().biggerSwatch);
		GameObject placedObject = (usesPrefab ? UnityEngine.Object.Instantiate(prefab) : (useReplacementTexture ? HelperMonkey.MakeMesh(mesh, replacementTexture, material) : HelperMonkey.MakeMesh(mesh, material)));
		ItemLibrary.ItemFootprintData itemFootprintData = ItemLibrary.Get().GetFootprint(size_n);
		placedObject.transform.localScale = Vector3.one * placeable_scaleMultiplier;
		placedObject.transform.position = pos;
		placedObject.transform.rotation = rotation;
		if (isObstacle)
		{
			NavMeshObstacle navMeshObstacle = placedObject.AddComponent<NavMeshObstacle>();
			// The footprint's world size is scaled axis by axis. Carving cuts the obstacle out of
			// the nav mesh so agents route around it.
			navMeshObstacle.size = Vector3.Scale(itemFootprintData.GetWorldSize(), obstacleScaler);
			navMeshObstacle.carving = true;
			navMeshObstacle.center = Vector3.zero;
		}
		Interactable interactable = placedObject.AddComponent<Interactable>();
		PlacedItemInteractor placedItemInteractor = placedObject.AddComponent<PlacedItemInteractor>();
		// The interactor is stored on the tile data before Init and before RefreshSurface below,
		// because RefreshSurface is reached through furnData.interactor.
		furnData.interactor = placedItemInteractor;
		interactable.interactor = placedItemInteractor;
		placedItemInteractor.Init(furnData, this);
		if (!itemFootprintData.small)
		{
			interactable.largeItem = true;
			interactable.largeItemSize = itemFootprintData.GetWorldSize();
		}
		if (IsTaggedAs(ItemTag.putStuffOnMe) || IsTaggedAs(ItemTag.playerShopDisplay))
		{
			if (furnData.HasContents())
			{
				furnData.interactor.RefreshSurface();
			}
		}
		if (IsTaggedAs(ItemTag.lamp))
		{
			PlacedItemInteractor.RefreshLamp(furnData.interactor.gameObject, furnData.lampTurnedOn);
			interactable.tooltipHook = new GameObject().transform;
			interactable.tooltipHook.SetParent(placedObject.transform, worldPositionStays: false);
			// Puts the lamp's tooltip anchor 1.8 units above the object's origin.
			interactable.tooltipHook.localPosition = new Vector3(0f, 1.8f, 0f);
		}
		return placedObject;
	}

	/// <summary>
	/// Layer count times 4, which is 3 × 4 = 12 with the current three layers.
	/// </summary>
	public static int LayeredTiles => Enum.GetNames(typeof(PlaceableLayer)).Length * 4;

	public OobletJobType[] PossibleJobs()
	{
		return possibleJobs;
	}

	/// <summary>
	/// Moves one of the held hotbar item into the targeted furniture's contents and takes one from
	/// the player's inventory. The target's interactor must be a PlacedItemInteractor.
	/// </summary>
	public void DisplayItem(PlayerInteraction i)
	{
		TileObject_Furniture furnData = (i.target.interactor as PlacedItemInteractor).pwi2;
		CollectableItem template = i.hotbarItem.template;
		furnData.contents.Add(template);
		InventoryManager.PlayerInv().ConsumeThis(template, 1);
	}

	public ItemLibrary.ItemFootprintData GetFP()
	{
		return ItemLibrary.Get().GetFootprint(size_n);
	}

	public void OnPlace()
	{
		if (IsTaggedAs(ItemTag.oobcoop))
		{
			ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.buildOobCoop, 1);
		}
	}

	/// <summary>
	/// Scans the tags array directly for the furniture tag.
	/// </summary>
	public bool IsFurniture()
	{
		for (int i = 0; i < tags.Length; i++)
		{
			if (tags[i] == ItemTag.furniture)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only for furniture tagged as a container.
	/// </summary>
	public bool IsContainer()
	{
		if (IsFurniture())
		{
			return IsTaggedAs(ItemTag.container);
		}
		return false;
	}
}
