using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.nullwhere_state.
/// </summary>
public class EventChain_NullwhereTrail3 : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		arrived,
		defeatedPezboot,
		towerOn,
		done,
	}

	public static EventChain_NullwhereTrail3 instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().nullwhere_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().nullwhere_state = state;
	}

	/// <summary>
	/// The player's first arrival in Nullwhere Trail.
	/// </summary>
	void Update()
	{
		if (GetES() == EventState.notStarted && ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.nullwhereTrail)
			SetES(EventState.arrived);
	}

	public void LeverPulled()
	{
		OobnetSignal.TurnOn(OobnetSignal.Tower.nullwhere);
		SetES(EventState.towerOn);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.towerOn;
	}
}
