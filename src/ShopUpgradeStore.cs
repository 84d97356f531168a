using System;
using UnityEngine;

/// <summary>
/// The upgrades of the player's shop, bought with upgrade points in the shop catalog.
/// </summary>
public class ShopUpgradeStore : ScriptableObject
{
	static ShopUpgradeStore loaded;

	public static ShopUpgradeStore Get()
	{
		if (loaded == null)
		{
			loaded = Resources.Load("ShopUpgradeStore") as ShopUpgradeStore;
		}
		return loaded;
	}

	public enum ShopUpgradeType
	{
		EventDay,
		Furniture,
		RingupSpeed
	}

	/// <summary>
	/// One upgrade: what it gives, its cost, and the upgrade that must be had first (lockedBy_id,
	/// empty for none).
	/// </summary>
	[Serializable]
	public class ShopUpgrade_Entry
	{
		public string id;
		public string lockedBy_id = "";
		public ShopUpgradeType category;
		public Reward reward;
		public int pointCost;
		public string description;
		public Mesh overrideMesh;
		public float overrideMesh_sizeMultiplier = 1f;
		public Material overrideMaterial;
	}

	public ShopUpgrade_Entry[] shopUpgrades;
}
