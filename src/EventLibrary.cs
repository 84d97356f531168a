using UnityEngine;

/// <summary>
/// The data of the world's events, such as the ooblets of the Bungle HQ server battle.
/// </summary>
public class EventLibrary : ScriptableObject
{
	/// <summary>
	/// The server's ooblets; the player needs at least as many followers to fight it.
	/// </summary>
	public OobletStats[] bungleHq_serverBattle = new OobletStats[0];

	public static EventLibrary Get()
	{
		return DataLibrary.Get().eventLibrary;
	}
}
