using System;
using UnityEngine;

/// <summary>
/// The numbers and labels of the player's shop: restocking energy, how often a customer buys and the xp of a sale,
/// the xp of each level and the labels of the sale bonuses.
/// </summary>
public class PlayerShopLibrary : ScriptableObject
{
	public static PlayerShopLibrary Get()
	{
		return DataLibrary.Get().playerShopLibrary;
	}

	[Serializable]
	public class SaleStat
	{
		public string statName;
		public Color bgColor = Color.white;
	}

	public float restockEnergy;
	public float secondsPerSale = 10f;
	public int xpPerSale = 1;

	/// <summary>
	/// The xp to the next level, by level.
	/// </summary>
	public int[] shopXpCaps;

	/// <summary>
	/// By PlayerShopManager.ShopPurchaseType.
	/// </summary>
	public SaleStat[] saleStats;
	public SaleStat preferedStat;
	public SaleStat eventStat;
}
