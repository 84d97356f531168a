/// <summary>
/// The characters. nobody (0) is no one; stored by number in saves and data, so new names go at the end.
/// </summary>
public enum NPCName
{
	nobody,
	playersOwnThoughts,
	tinstle,
	rugnolia,
	outgrid,
	melda,
	bazil,
	videon,
	polt,
	boatman,
}
