/// <summary>
/// Where a kind of ooblet lives: the home region or one of the regions reached by balloon. Its order is the
/// order the regions open up in.
/// </summary>
public enum Biome
{
	badgetown,
	mamoonia,
	nullwhere,
	portforward,
	pantsabearHill,
	tippyTop,
}
