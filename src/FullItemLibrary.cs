using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item of the game, searched by name, UUID, crop or a filter.
/// </summary>
public class FullItemLibrary : ScriptableObject
{
	static FullItemLibrary loaded;

	public static FullItemLibrary Get()
	{
		if (loaded == null)
		{
			loaded = Resources.Load("FullItemLibrary") as FullItemLibrary;
		}
		return loaded;
	}

	public CollectableItem[] items;

	/// <summary>
	/// By asset name, ignoring case (callers write both "GummiesItem" and "gummiesitem").
	/// </summary>
	public CollectableItem GetItem(string itemName)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && string.Equals(items[i].name, itemName, System.StringComparison.OrdinalIgnoreCase))
			{
				return items[i];
			}
		}
		Debug.LogWarning("no item named " + itemName);
		return null;
	}

	public CollectableItem GetItemByUUID(string uuid)
	{
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && items[i].referenceUUID == uuid)
			{
				return items[i];
			}
		}
		Debug.LogWarning("no item with uuid " + uuid);
		return null;
	}

	public List<CollectableItem> GetFilteredItemList(ItemFilterDelegate filter)
	{
		List<CollectableItem> found = new List<CollectableItem>();
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != null && filter(items[i]))
			{
				found.Add(items[i]);
			}
		}
		return found;
	}

	/// <summary>
	/// The harvest of a crop.
	/// </summary>
	public HarvestedItem GetCropItem(WorldItemManager.CropTag crop)
	{
		for (int i = 0; i < items.Length; i++)
		{
			HarvestedItem h = items[i] as HarvestedItem;
			if (h != null && h.associatedCrop2 == crop)
			{
				return h;
			}
		}
		return null;
	}

	/// <summary>
	/// The seed a crop grows from.
	/// </summary>
	public SeedItem GetSeedItem(WorldItemManager.CropTag crop)
	{
		for (int i = 0; i < items.Length; i++)
		{
			SeedItem s = items[i] as SeedItem;
			if (s != null && s.associatedCrop == crop)
			{
				return s;
			}
		}
		return null;
	}
}
