using UnityEngine;

/// <summary>
/// What farm work costs and how long it takes, for the player and for coop ooblets.
/// </summary>
[CreateAssetMenu(fileName = "JobLibrary", menuName = "Scriptable/New Job Library")]
public class JobLibrary : ScriptableObject
{
	public int energyCost_harvest = 1;
	public int energyCost_snapBranch = 2;
	/// <summary>
	/// Seconds a planting (or weeding) takes.
	/// </summary>
	public float plantDuration = 0.6f;

	public static JobLibrary Get()
	{
		return DataLibrary.Get().jobLibrary;
	}
}
