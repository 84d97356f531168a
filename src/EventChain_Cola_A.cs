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
	/// On the first visit to Badgetown, where the clubs are, the player chooses one: the chooser opens in play until
	/// a club is chosen.
	/// </summary>
	void Update()
	{
		if (GetES() > EventState.choosingClubhouse || UI_ClubhouseChooser2.instance != null)
			return;
		GameManager gm = ServiceSingleton<GameManager>.I();
		if (gm.loadingScene || !gm.InNormalState() || gm.WhatSceneAreWeIn() != SceneTag.newBadgetown_whitebox)
			return;
		SetES(EventState.choosingClubhouse);
		ManagerSingleton<UIManager>.I().GetPanel<UI_ClubhouseChooser2>();
	}

	/// <summary>
	/// The player has chosen a clubhouse to join, and gets its starter ooblet, as the chooser shows it.
	/// </summary>
	public void ChoseClubhouse(Clubhouse ch)
	{
		ManagerSingleton<WorldManager>.I().playerClubhouse = ch;
		ManagerSingleton<OobletManager>.I().RandomFollowBaby(true, OobletLibrary.Get().clubStarterOoblets[(int)ch], default, 1);
		SetES(EventState.choseClubhouse);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.choseClubhouse;
	}
}
