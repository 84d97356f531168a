/*
 * Watering can whose look, holdable settings, text and capacity follow the upgrade level kept in
 * InventoryManager.
 */
using UnityEngine;

public class WateringCanItem : CollectableItem
{

	public override Sprite Sprite
	{
		get
		{
			// Only items tagged wateringCan swap in the upgraded sprite.
			if (IsTaggedAs(ItemTag.wateringCan))
			{
				return GetProxy().sprite;
			}
			return base.Sprite;
		}
	}

	/// <summary>
	/// Outside play mode no manager is read and the item returns itself. Level 0, and any level
	/// other than 1 or 2, also returns itself.
	/// </summary>
	private WateringCanItem GetProxy()
	{
		if (!Application.isPlaying)
		{
			return this;
		}
		int wateringCanLevel = ManagerSingleton<InventoryManager>.I().wateringCanLevel;
		switch (wateringCanLevel)
		{
		case 0:
			return this;
		case 1:
			return ItemLibrary.Get().wateringCan_level1;
		case 2:
			return ItemLibrary.Get().wateringCan_level2;
		default:
			return this;
		}
	}

	public override HoldableItemProperties Holdable => GetProxy().holdableItemProperties;

	/// <summary>
	/// Level 0 holds 100, level 1 holds 200 and level 2 holds 300. Other levels, or not playing,
	/// give 100.
	/// </summary>
	public int Capacity
	{
		get
		{
			if (!Application.isPlaying)
			{
				return 100;
			}
			int wateringCanLevel = ManagerSingleton<InventoryManager>.I().wateringCanLevel;
			switch (wateringCanLevel)
			{
			case 0:
				return 100;
			case 1:
				return 200;
			case 2:
				return 300;
			default:
				return 100;
			}
		}
	}

	public override string GetDescription(bool appendDetails = true)
	{
		return GetProxy().description_obj;
	}

	public override string DisplayName(bool plural = false)
	{
		return GetProxy().displayName_obj;
	}
}
