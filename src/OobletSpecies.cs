/// <summary>
/// The kinds of ooblet. Saves and data store a species by number: add new ones at the end.
/// </summary>
public enum OobletSpecies
{
	chickadingding,
	bee,
	mossbun,
	clickmoth
}
