/*
 * Wearable item data: clothing category checks, backpack description text, and one purchase that
 * adds a bonus item. Most checks read wearableProperties.wearableType. The backpack text relies on
 * static strings created by WearableItemLocalizeStrings.
 */
using UnityEngine;

public class WearableItem : CollectableItem {
	public enum ClothingCategory {
		NotApplicable = 0,
		Shoes = 1,
		Backpack = 2,
		Shirt = 3,
		Outfit = 4,
		Pants = 5,
		Accessory = 6
	}

	public WearableProperties wearableProperties;

	private static TextObject backpackIncreaseSingular;

	private static TextObject backpackIncreasePlural;

	/// <summary>
	/// Must run before BackpackHelperDescription, which formats with these static TextObjects.
	/// </summary>
	public static void WearableItemLocalizeStrings() {
		backpackIncreaseSingular = TextObject.Create("oobletsItem/backpackDescriptionSingular", "Adds {0} additional inventory slot when wearing any bag or backpack.");
		backpackIncreasePlural = TextObject.Create("oobletsItem/backpackDescriptionPlural", "Adds {0} additional inventory slots when wearing any bag or backpack.");
	}

	public override string GetDescription(bool appendDetails = true) {
		if (IsBackpack()) {
			return BackpackHelperDescription();
		}
		return "";
	}

	public override bool DisplayNameIsPlayerFacing() {
		return true;
	}

	/// <summary>
	/// Shows the larger of this bag's slot increase and the largest backpack size, clamped to
	/// 0..100. For example, 4 and 6 give "Adds 6 additional inventory slots". Only exactly 1 uses
	/// the singular text.
	/// </summary>
	public string BackpackHelperDescription() {
		int increasesInventorySize = wearableProperties.increasesInventorySize;
		int largestBackpackSize = InventoryManager.GetLargestBackpackSize();
		int shownSlots = ((largestBackpackSize > increasesInventorySize) ? largestBackpackSize : increasesInventorySize);
		shownSlots = Mathf.Clamp(shownSlots, 0, 100);
		if (shownSlots != 1)
		{
			return backpackIncreasePlural.ToString(shownSlots.ToString());
		}
		return backpackIncreaseSingular.ToString(shownSlots.ToString());
	}

	public bool IsClothing() {
		// This is the only check here that returns false for null wearableProperties. The others
		// need it to be set.
		if (wearableProperties == null) {
			return false;
		}
		if (wearableProperties.wearableType == WearableType.top || wearableProperties.wearableType == WearableType.bottoms) {
			return true;
		}
		return false;
	}

	public override bool IsShoes() {
		return wearableProperties.wearableType == WearableType.boots;
	}

	public bool IsBackpack() {
		return wearableProperties.wearableType == WearableType.backpack;
	}

	/// <summary>
	/// Buying the item with the matching UUID also adds one extra item to the player inventory
	/// before the base handling runs.
	/// </summary>
	public override void OnBuy() {
		if (referenceUUID == "438d6282ac14f874a88110451ef43ae3") {
			InventoryManager.PlayerInv().Add(FullItemLibrary.Get().GetItemByUUID("96b98e818e734d44fbbc845c4eba8a65"), 1, true);
		}
		base.OnBuy();
	}

	/// <summary>
	/// Tops are split by hideLowerBody: a shirt leaves the lower body visible, while an outfit
	/// hides it.
	/// </summary>
	public bool IsShirt() {
		return wearableProperties.wearableType == WearableType.top && !wearableProperties.hideLowerBody;
	}

	public bool IsOutfit() {
		return wearableProperties.wearableType == WearableType.top && wearableProperties.hideLowerBody;
	}

	internal bool IsPants() {
		return wearableProperties.wearableType == WearableType.bottoms;
	}

	/// <summary>
	/// Five wearable types count as accessories: accessory, hat, holdable, face and mouth.
	/// </summary>
	public bool IsAccessory() {
		return wearableProperties.wearableType == WearableType.accessory || wearableProperties.wearableType == WearableType.hat || wearableProperties.wearableType == WearableType.holdable || wearableProperties.wearableType == WearableType.face || wearableProperties.wearableType == WearableType.mouth;
	}

	public WearableMesh[] GetWearableMeshes(bool forMannequin = false) {
		return wearableProperties.GetWearableMeshes(referenceUUID, forMannequin);
	}

	/// <summary>
	/// NotApplicable, and any unlisted value, gives false.
	/// </summary>
	public bool IsGivenCategory(ClothingCategory category) {
		return category switch {
			ClothingCategory.Accessory => IsAccessory(),
			ClothingCategory.Backpack => IsBackpack(),
			ClothingCategory.Outfit => IsOutfit(),
			ClothingCategory.Pants => IsPants(),
			ClothingCategory.Shirt => IsShirt(),
			ClothingCategory.Shoes => IsShoes(),
			_ => false,
		};
	}
}
