/// <summary>
/// The kinds of particles the weather and the time of day put in the air. A chunk's particles are indexed by these
/// values (DaySchedule.DayChunk.EmptyParticles), so they run from 0 with no gaps; new ones go at the end.
/// </summary>
public enum EnviroParticles_Tag
{
	rain,
	snow,
	fireflies,
	blossom,
}
