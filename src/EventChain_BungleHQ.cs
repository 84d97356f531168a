using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.bungleHQ_state.
/// </summary>
public class EventChain_BungleHQ : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		inHQ,
		serverDone,
		done,
	}

	public static EventChain_BungleHQ instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().bungleHQ_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().bungleHQ_state = state;
	}

	/// <summary>
	/// The server's screen is done: it closes, and after a won battle the server is dealt with.
	/// </summary>
	public void ServerUIDone()
	{
		if (UI_SecurityServer.instance != null && !UI_SecurityServer.instance.closing)
			UI_SecurityServer.instance.BeginClose();
		if (UI_SecurityServer.instance != null && UI_SecurityServer.instance.winText.activeSelf)
			SetES(EventState.serverDone);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.serverDone;
	}
}
