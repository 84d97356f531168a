using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.mamoonia_state.
/// </summary>
public class EventChain_Mamoonia : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		arrived,
		inTower_afterCutscene,
		towerOn,
		done,
	}

	public static EventChain_Mamoonia instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().mamoonia_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().mamoonia_state = state;
	}

	/// <summary>
	/// The player's first arrival in Mamoonia.
	/// </summary>
	void Update()
	{
		if (GetES() == EventState.notStarted && ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.mamoonia)
			SetES(EventState.arrived);
	}

	public void LeverPulled()
	{
		OobnetSignal.TurnOn(OobnetSignal.Tower.mamoonia);
		SetES(EventState.towerOn);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.towerOn;
	}
}
