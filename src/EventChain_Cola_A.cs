using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.cola_state.
/// </summary>
public class EventChain_Cola_A : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		choosingClubhouse,
		choseClubhouse,
		done,
	}

	public static EventChain_Cola_A instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().cola_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().cola_state = state;
	}

	/// <summary>
	/// The player has chosen a clubhouse to join.
	/// </summary>
	public void ChoseClubhouse(Clubhouse ch)
	{
		ManagerSingleton<WorldManager>.I().playerClubhouse = ch;
		SetES(EventState.choseClubhouse);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.choseClubhouse;
	}
}
