using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.oobletIslands_state.
/// </summary>
public class EventChain_OobletIslands : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		islandActive,
		done,
	}

	public static EventChain_OobletIslands instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	/// <summary>
	/// The island the boat goes to while the event runs.
	/// </summary>
	public SceneTag activeIsland;

	public static bool IslandActive()
	{
		return ManagerSingleton<QuestManager>.I().oobletIslands_state == EventState.islandActive;
	}

	public SceneTag GetActiveIslandSceneTag()
	{
		return activeIsland;
	}
}
