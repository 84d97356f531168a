using UnityEngine;

/// <summary>
/// An event chain of the world; its step is QuestManager.tippyTop_state.
/// </summary>
public class EventChain_TippyTop : WorldEventChain
{
	public enum EventState
	{
		notStarted,
		arrived,
		turnOn,
		towerOn,
		done,
	}

	public static EventChain_TippyTop instance;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	public static EventState GetES()
	{
		return ManagerSingleton<QuestManager>.I().tippyTop_state;
	}

	public static void SetES(EventState state)
	{
		ManagerSingleton<QuestManager>.I().tippyTop_state = state;
	}

	/// <summary>
	/// 0 warm to 1 frozen: the cold creeps in on Tippy Top until its tower sends.
	/// </summary>
	public float coldness;
	public float coldPerSecond = 0.01f;

	static TextObject tooCold;

	public static void LocalizeStrings()
	{
		tooCold = TextObject.Create("EventChain_TippyTop/tooCold", "Brrr! It's too cold to stay up here...");
	}

	public static float GetColdness()
	{
		return instance != null ? instance.coldness : 0f;
	}

	/// <summary>
	/// The player's first arrival on Tippy Top; there its frost shows over the screen, as cold as it is.
	/// </summary>
	void Update()
	{
		bool onTippyTop = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.tippytop;
		if (onTippyTop && GetES() == EventState.notStarted)
			SetES(EventState.arrived);
		bool warm = GetES() >= EventState.towerOn || !onTippyTop;
		coldness = Mathf.MoveTowards(coldness, warm ? 0f : 1f, coldPerSecond * Time.deltaTime);
		if (onTippyTop && UI_TippyTop.instance == null)
			ManagerSingleton<UIManager>.I().GetPanel<UI_TippyTop>();
		else if (!onTippyTop && UI_TippyTop.instance != null && !UI_TippyTop.instance.closing)
			UI_TippyTop.instance.BeginClose();
	}

	public void LeverPulled()
	{
		OobnetSignal.TurnOn(OobnetSignal.Tower.tippyTop);
		SetES(EventState.towerOn);
	}

	public override bool IsAlmostFinished()
	{
		return GetES() == EventState.towerOn;
	}
}
