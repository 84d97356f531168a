using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.oobnet_state.
/// </summary>
public class EventChain_Oobnet : WorldEventChain
{
	public enum EventState
	{
		turnOn,
		oobnetEvents,
		seeOobnetFirstTime,
		sawOobnet,
	}

	public static EventChain_Oobnet instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().oobnet_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().oobnet_state = state;
	}
}
