/// <summary>
/// How an item for sale is shown on a shop shelf.
/// </summary>
public enum PurchaseDisplayType
{
	normal,
	hair,
	facialHair
}
