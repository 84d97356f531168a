using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.pantsabearHill_state.
/// </summary>
public class EventChain_PantsabearHill : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		arrived,
		turnOn,
		towerOn,
		done,
	}

	public static EventChain_PantsabearHill instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().pantsabearHill_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().pantsabearHill_state = state;
	}

	/// <summary>
	/// The player's first arrival in Pantsabear Hill.
	/// </summary>
	void Update()
	{
		if (GetES() == EventState.notStarted && ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.pantsabearHill)
			SetES(EventState.arrived);
	}

	public void LeverPulled()
	{
		OobnetSignal.TurnOn(OobnetSignal.Tower.pantsabearHill);
		SetES(EventState.towerOn);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.towerOn;
	}
}
