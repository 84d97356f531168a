namespace TownProjects
{
	/// <summary>
	/// The town's tasks. Used as an index (UI_TinstleTaskInitiate's camera offsets), so the values run 0..n-1.
	/// </summary>
	public enum TownProjectTag
	{
		legacy_cleanupTrash,
		houseFixUp0,
		scanner,
		reconstitooterNew,
		badgetownOobnetTower,
		mamooniaTower,
		balloonUpgrade,
		nullwhereTower,
		portforwardTower,
		dirigible,
		pantsabearHillTower,
		pantsabearRelic,
	}
}
