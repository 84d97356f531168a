using UnityEngine;

/// <summary>
/// A merchant who buys the player's goods: which kinds of goods they take.
/// </summary>
public class MerchantData : ScriptableObject
{
	/// <summary>
	/// A kind of goods; an item lists the kinds it sells as.
	/// </summary>
	public enum MerchantSellType
	{
		crops,
		seeds,
		food,
		furniture,
		clothing,
		junk
	}

	public MerchantSellType[] buys;

	public bool Buys(CollectableItem item)
	{
		if (item == null || item.sellTypes == null || buys == null)
		{
			return false;
		}
		foreach (MerchantSellType t in buys)
		{
			if (item.sellTypes.Contains(t))
			{
				return true;
			}
		}
		return false;
	}
}
