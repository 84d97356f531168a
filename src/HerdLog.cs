using System;

/// <summary>
/// One of today's wild herds in a region: its ooblets (the first names the herd) and whether it hides from
/// the player.
/// </summary>
[Serializable]
public class HerdLog
{
	public OobletStats[] ooblets = new OobletStats[0];
	public bool timid;

	public bool HerdIsTimid()
	{
		return timid;
	}
}
