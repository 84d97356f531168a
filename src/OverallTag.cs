/// <summary>
/// The one kind an item is shown as in describers (the tag line under its name).
/// </summary>
public enum OverallTag
{
	none,
	unused,
	trinket,
	genericSeed,
	oobletSeed,
	oobletAccessory,
	rawFood,
	unlock
}
