/// <summary>
/// The game's scenes. The values are stored by number in saves and cast from indices, so they run from 0 with no
/// gaps; new ones go at the end.
/// </summary>
public enum SceneTag
{
	notApplicable,
	reuseableNonGameScenes,
	playerFarm,
	playerHouse,
	playerShop,
	playerFarmExpansion,
	newBadgetown_whitebox,
	badgetownWilds,
	cafe,
	seedShop,
	mossprouts,
	frunbunsClubhouse,
	peaksnubs,
	mimpins,
	mamoonia,
	nullwhereTrail,
	portForward,
	dirigibleExterior,
	pantsabearHill,
	tippytop,
	emptyscene,
}
