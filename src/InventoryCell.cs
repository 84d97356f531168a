using System;
using UnityEngine;

/// <summary>
/// One slot of an inventory: an item and how many of it. A slot can be limited to one item and a
/// count (a deposit box slot that takes only what its requirement asks for).
/// </summary>
[Serializable]
public class InventoryCell
{
	public CollectableItem template;
	public int amt;

	[NonSerialized] public CollectableItem quickLimitItem;
	[NonSerialized] public int quickLimitAmt;

	public InventoryCell()
	{
	}

	public InventoryCell(CollectableItem template, int amt)
	{
		this.template = template;
		this.amt = amt;
	}

	/// <summary>
	/// A copy of the contents; the limit stays with the slot it was set on.
	/// </summary>
	public InventoryCell(InventoryCell c)
	{
		template = c.template;
		amt = c.amt;
	}

	public bool IsEmpty()
	{
		return template == null || amt <= 0;
	}

	/// <summary>
	/// Whether the cell holds an item carrying the tag (an empty cell carries none).
	/// </summary>
	public bool ItemTagged(ItemTag tag)
	{
		return !IsEmpty() && template.IsTaggedAs(tag);
	}

	/// <summary>
	/// Whether the cell holds the item of that asset name (an empty cell holds none).
	/// </summary>
	public bool ItemNameIs(string itemName)
	{
		return !IsEmpty() && template.name == itemName;
	}

	public void SetItemAndQuantity(CollectableItem item, int quantity)
	{
		template = item;
		amt = quantity;
	}

	public void AddAmount(int a)
	{
		amt += a;
	}

	/// <summary>
	/// Takes a out of the stack; a stack taken down to nothing is emptied. Taken from the pockets, it comes to
	/// RefreshHeldItem, as every change of the pockets does: the hotbar is redrawn and the hand lets go of what is gone.
	/// </summary>
	public void ConsumeAmt(int a)
	{
		amt -= a;
		if (amt <= 0)
		{
			FullyDeplete();
		}
		InventoryManager im = InventoryManager.instance;
		if (im != null && im.playerInventory != null && im.playerInventory.itms.Contains(this))
		{
			im.RefreshHeldItem(im.SelectedHotbarItem());
		}
	}

	public void ConsumeOne()
	{
		ConsumeAmt(1);
	}

	public void FullyDeplete()
	{
		template = null;
		amt = 0;
	}

	public bool HasQuantityLimit()
	{
		return quickLimitAmt > 0;
	}

	public void Limit(ItemLibrary.ItemAndAmount requirement)
	{
		quickLimitItem = requirement.itm;
		quickLimitAmt = requirement.amount;
	}

	/// <summary>
	/// Takes the larger half out into a new cell (both halves of 5 are 3 taken, 2 left); a single
	/// item is taken whole.
	/// </summary>
	public InventoryCell SplitInHalf()
	{
		int taken = (amt + 1) / 2;
		InventoryCell half = new InventoryCell(template, taken);
		ConsumeAmt(taken);
		return half;
	}

	/// <summary>
	/// Whether the contents of other may be dropped here: a limited slot takes only its item.
	/// </summary>
	public bool CanContentsTransfer(InventoryCell other)
	{
		if (other == null || other.IsEmpty())
		{
			return true;
		}
		return quickLimitItem == null || quickLimitItem == other.template;
	}

	public bool IsPlaceable()
	{
		return !IsEmpty() && template.IsPlaceable();
	}

	/// <summary>
	/// The player eats one of the food held here: its energy, and its effect for its duration in
	/// the effect slot of that kind.
	/// </summary>
	public void Eat()
	{
		HarvestedItem food = template as HarvestedItem;
		if (IsEmpty() || food == null)
		{
			return;
		}
		InventoryManager im = ManagerSingleton<InventoryManager>.I();
		im.SetEnergyByDelta(food.PlayerEnergyInc);
		if (food.additionalConsumeEffect != HarvestedItem.ItemConsumeEffect.none)
		{
			HarvestedItem.PlayerEffect effect = new HarvestedItem.PlayerEffect();
			effect.value = food.additionalConsumeValue;
			effect.duration = food.additionalConsumeDuration;
			effect.isNotNull = true;
			im.playerEffectSlots[(int)food.additionalConsumeEffect] = effect;
		}
		food.Consumed();
		ConsumeOne();
	}
}
