using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.townProjects_state.
/// </summary>
public class EventChain_TownProjects : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		houseFixedUp,
		badgetownTowerOn,
	}

	public static EventChain_TownProjects instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().townProjects_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().townProjects_state = state;
	}

	public void HouseFixupDone(PlayerInteraction i)
	{
		ManagerSingleton<WorldItemManager>.I().playerHouse.repaired = true;
		SetES(EventState.houseFixedUp);
		// The town's own tower is the next step: its task begins and its lever may send.
		TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).Begin();
		SetBool(0, true);
	}

	/// <summary>
	/// The town's own tower sends: its task is done, and the Oobnet opens.
	/// </summary>
	public void LeverPulled_Badgetown(OobnetLever lever)
	{
		OobnetSignal.TurnOn(OobnetSignal.Tower.badgetown);
		lever.AnimateOn();
		TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).BeDone();
		ManagerSingleton<QuestManager>.I().oobnet_state = EventChain_Oobnet.EventState.seeOobnetFirstTime;
		SetES(EventState.badgetownTowerOn);
	}
}
