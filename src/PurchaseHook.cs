using UnityEngine;

/// <summary>
/// A spot on a shop shelf where an item for sale stands, and the currency it is sold for there.
/// </summary>
public class PurchaseHook : MonoBehaviour
{
	public enum Currency
	{
		gummies,
		frunbunsToken,
		mimpinsToken,
		peaksnubsToken,
		mossproutsToken,
		gember,
		candies,
		arcadeTickets
	}

	public Currency currency;

	/// <summary>
	/// Items sold here are furniture or decor, which need decorating unlocked to be used.
	/// </summary>
	public bool isDecorationItem;
}
