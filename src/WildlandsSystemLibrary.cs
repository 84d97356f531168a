using UnityEngine;

/// <summary>
/// The numbers of the wildlands: points per level, the level rewards, and the levels that open its areas.
/// </summary>
public class WildlandsSystemLibrary : ScriptableObject
{
	public int pointsPerLevel = 100;
	public int extraPointsPerLevel;
	public int pointsPerChallenge = 25;
	public int challengeDays = 3;
	public int minPlantsToWater = 3;
	public int maxPlantsToWater = 6;

	/// <summary>
	/// Indexed by the shown level (the stored level plus one).
	/// </summary>
	public Reward[] rewards = new Reward[0];
	public Reward fallbackReward;
	public Reward[] challengeRewards = new Reward[0];

	public int spicyAreaUnlockLevel;
	public int fishingAreaUnlockLevel;
	public int nurnyAreaUnlockLevel;
	public int maxShownLevel = 10;

	public GameObject wildlandsSign;

	static WildlandsSystemLibrary loaded;

	public static WildlandsSystemLibrary Get()
	{
		if (loaded == null)
			loaded = Resources.Load("WildlandsSystemLibrary") as WildlandsSystemLibrary;
		return loaded;
	}

	/// <summary>
	/// The points that fill the meter at a stored level.
	/// </summary>
	public int PointsTarget(int level)
	{
		return pointsPerLevel + level * extraPointsPerLevel;
	}
}
