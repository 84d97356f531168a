using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.dirigible_state.
/// </summary>
public class EventChain_Dirigible : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		boarded,
		done,
	}

	public static EventChain_Dirigible instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().dirigible_state;
	}

}
