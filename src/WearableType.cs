/// <summary>
/// The slot of the body a piece of clothing is worn on.
/// </summary>
public enum WearableType
{
	top,
	bottoms,
	boots,
	backpack,
	accessory,
	hat,
	holdable,
	face,
	mouth
}
