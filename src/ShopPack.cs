using UnityEngine;

/// <summary>
/// A supplier's set of goods that stocks a shop.
/// </summary>
public class ShopPack : ScriptableObject
{
	public string displayName;
	public ShopInventory.ShopItem[] items;

	public string GetDisplayName()
	{
		return TextObject.Create("ShopPack/displayName_" + name, displayName).ToString();
	}
}
