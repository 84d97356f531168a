/// <summary>
/// Flags an item can carry; CollectableItem indexes a lookup by these values, so they run 0..n-1.
/// </summary>
public enum ItemTag
{
	preciousOrRare,
	dontDoublePriceToBuy,
	balloon,
	legacyItem,
	WIP,
	playerEat,
	junkGetFaceForward,
	furniture,
	interiorDecor,
	exteriorDecor,
	houseUpgrade,
	lamp,
	container,
	putStuffOnMe,
	playerShopDisplay,
	excludeFromOobnet,
	oobcoop,
	processor,
	potion,
	sprinkler,
	autoWarmer,
	autoHarvester,
	wateringCan
}
