/// <summary>
/// What a coop ooblet can do on the farm; wander and none are its idle states.
/// </summary>
public enum OobletJobType
{
	none,
	wander,
	plant,
	till,
	water,
	smash,
	weed,
	harvest
}
