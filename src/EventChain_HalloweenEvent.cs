using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.halloween_state.
/// </summary>
public class EventChain_HalloweenEvent : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		isActive,
		readingGrave,
		done,
	}

	public static EventChain_HalloweenEvent instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().halloween_state;
	}

	public void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().halloween_state = state;
	}
}
