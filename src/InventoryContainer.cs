using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of cells holding items: the player's pockets, a chest, a deposit box or a token purse.
/// A container made without a size grows a cell whenever an item finds no room; one made with a
/// size keeps that many cells.
/// </summary>
[Serializable]
public class InventoryContainer
{
	public List<InventoryCell> itms = new List<InventoryCell>();

	public bool isPlayerInventory;

	public bool fixedSize;

	public InventoryContainer()
	{
	}

	public InventoryContainer(int size, bool isPlayerInventory = false)
	{
		fixedSize = true;
		this.isPlayerInventory = isPlayerInventory;
		Resize(size);
	}

	/// <summary>
	/// Grows or shrinks to size cells; shrinking drops only empty cells at the end, so nothing held
	/// is lost.
	/// </summary>
	public void Resize(int size)
	{
		while (itms.Count < size)
		{
			itms.Add(new InventoryCell());
		}
		for (int i = itms.Count - 1; i >= size; i--)
		{
			if (!itms[i].IsEmpty())
			{
				break;
			}
			itms.RemoveAt(i);
		}
	}

	/// <summary>
	/// The cell at index, or null past the end (the gummy slot of the inventory screens).
	/// </summary>
	public InventoryCell GetContents(int index)
	{
		if (index < 0 || index >= itms.Count)
		{
			return null;
		}
		return itms[index];
	}

	/// <summary>
	/// Items the player owns elsewhere than in the pockets: money, wishies, clubhouse tokens,
	/// clothes, furniture and decor.
	/// </summary>
	public static bool DoesntGoToNormalInventory(CollectableItem item)
	{
		if (item == null)
		{
			return false;
		}
		ItemLibrary lib = ItemLibrary.Get();
		if (item == lib.gummy || item == lib.zowie || lib.IsClubhouseToken(item))
		{
			return true;
		}
		if (item is WearableItem || item is DecorativeItem)
		{
			return true;
		}
		return item.IsTaggedAs(ItemTag.furniture);
	}

	public bool HasStuffInside()
	{
		for (int i = 0; i < itms.Count; i++)
		{
			if (!itms[i].IsEmpty())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Whether amt of item fits: into stacks already holding it and into empty cells. Items that go
	/// elsewhere than the pockets always fit the player inventory.
	/// </summary>
	public bool CanAcceptItem(CollectableItem item, int amt = 1)
	{
		if (item == null)
		{
			return false;
		}
		if (isPlayerInventory && DoesntGoToNormalInventory(item))
		{
			return true;
		}
		if (!fixedSize)
		{
			return true;
		}
		for (int i = 0; i < itms.Count; i++)
		{
			if (itms[i].IsEmpty() || itms[i].template == item)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Adds amt of item, stacking onto a cell that holds it or else into the first empty cell.
	/// logCollection records the item as collected by the player (not for moves between
	/// containers). Returns false when there was no room.
	/// </summary>
	public bool Add(CollectableItem item, int amt = 1, bool logCollection = true)
	{
		return Add(item, amt, logCollection, 0);
	}

	public bool Add(CollectableItem item, int amt, bool logCollection, int startIndex)
	{
		if (item == null || amt <= 0)
		{
			return false;
		}
		if (logCollection && isPlayerInventory)
		{
			ManagerSingleton<Stats.Statistics>.I().LogCollectionOfItem(item, amt);
		}
		if (isPlayerInventory && DoesntGoToNormalInventory(item))
		{
			ManagerSingleton<InventoryManager>.I().SendElsewhere(item, amt);
			return true;
		}
		InventoryCell cell = GetCellContainingItem(item);
		if (cell == null)
		{
			cell = FirstEmptyCell(startIndex);
		}
		if (cell == null)
		{
			if (fixedSize)
			{
				return false;
			}
			cell = new InventoryCell();
			itms.Add(cell);
		}
		if (cell.IsEmpty())
		{
			cell.template = item;
			cell.amt = 0;
		}
		cell.AddAmount(amt);
		if (isPlayerInventory && InventoryManager.HasInstance)
		{
			InventoryManager.instance.RefreshHeldItem(InventoryManager.instance.SelectedHotbarItem());
			// A hotbar cell that an item comes into bounces.
			int index = itms.IndexOf(cell);
			if (index < NumberLibrary.PlayerCharacterProperties.HotbarSize())
			{
				UI_HotBar.BounceCellIfInstanced(index);
			}
		}
		return true;
	}

	InventoryCell FirstEmptyCell(int startIndex)
	{
		for (int i = 0; i < itms.Count; i++)
		{
			int index = (startIndex + i) % itms.Count;
			if (itms[index].IsEmpty())
			{
				return itms[index];
			}
		}
		return null;
	}

	public int NumberOfThisItem(CollectableItem item)
	{
		int n = 0;
		for (int i = 0; i < itms.Count; i++)
		{
			if (!itms[i].IsEmpty() && itms[i].template == item)
			{
				n += itms[i].amt;
			}
		}
		return n;
	}

	public int HowManyOfThis(CollectableItem item)
	{
		return NumberOfThisItem(item);
	}

	public bool HasItem(CollectableItem item, int amt = 1)
	{
		return item != null && NumberOfThisItem(item) >= amt;
	}

	/// <summary>
	/// The first cell holding item, or null.
	/// </summary>
	public InventoryCell GetCellContainingItem(CollectableItem item)
	{
		for (int i = 0; i < itms.Count; i++)
		{
			if (!itms[i].IsEmpty() && itms[i].template == item)
			{
				return itms[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Takes amt of item out, from as many cells as it takes; returns how many were taken.
	/// </summary>
	public int ConsumeThis(CollectableItem item, int amt = 1)
	{
		int taken = 0;
		for (int i = 0; i < itms.Count && taken < amt; i++)
		{
			InventoryCell c = itms[i];
			if (c.IsEmpty() || c.template != item)
			{
				continue;
			}
			int take = Mathf.Min(c.amt, amt - taken);
			c.ConsumeAmt(take);
			taken += take;
		}
		return taken;
	}

	public List<InventoryCell> GetFilteredCells(ItemFilterDelegate filter)
	{
		List<InventoryCell> found = new List<InventoryCell>();
		for (int i = 0; i < itms.Count; i++)
		{
			if (!itms[i].IsEmpty() && filter(itms[i].template))
			{
				found.Add(itms[i]);
			}
		}
		return found;
	}

	/// <summary>
	/// Each item that passes the filter, once.
	/// </summary>
	public List<CollectableItem> GetFilteredItemList(ItemFilterDelegate filter)
	{
		List<CollectableItem> found = new List<CollectableItem>();
		for (int i = 0; i < itms.Count; i++)
		{
			if (!itms[i].IsEmpty() && !found.Contains(itms[i].template) && filter(itms[i].template))
			{
				found.Add(itms[i].template);
			}
		}
		return found;
	}
}
