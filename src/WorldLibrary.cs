using UnityEngine;

/// <summary>
/// The data of the world: the town projects, the house upgrades, what weeding turns up.
/// </summary>
public class WorldLibrary : ScriptableObject
{
	public TownProjects.TownProject[] townProjects = new TownProjects.TownProject[0];
	/// <summary>
	/// In order: the item at i makes the house size i + 2.
	/// </summary>
	public CollectableItem[] houseUpgrades = new CollectableItem[0];
	public CollectableItem[] weedGoodies = new CollectableItem[0];
	[Range(0f, 1f)]
	public float weedGoodieChance = 0.1f;
}
