using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.portforward2_state.
/// </summary>
public class EventChain_PortForward : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		arrived,
		turnOn,
		towerOn,
		done,
	}

	public static EventChain_PortForward instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().portforward2_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().portforward2_state = state;
	}

	/// <summary>
	/// The player's first arrival in Port Forward.
	/// </summary>
	void Update()
	{
		if (GetES() == EventState.notStarted && ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.portForward)
			SetES(EventState.arrived);
	}

	public void LeverPulled()
	{
		OobnetSignal.TurnOn(OobnetSignal.Tower.portforward);
		SetES(EventState.towerOn);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.towerOn;
	}
}
