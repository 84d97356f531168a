using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's state (normal play, dialogue, cutscene, ...), the clock and weather of the day, and scene loading.
/// </summary>
public class GameManager : ServiceSingleton<GameManager>
{
	public enum GameState
	{
		normal,
		cutscene,
		dialogue,
		battle,
		furniturePlacement,
		cutscene_noFrame,
	}

	public enum DayTag
	{
		sunny,
		rainy,
		stormy,
		snowy,
		gleamy,
	}

	/// <summary>
	/// A day is 1440 ticks, one a minute: tick 0 is midnight, the day starts at 6:00 and runs on past midnight
	/// until the player sleeps.
	/// </summary>
	public const int ticksPerDay = 1440;
	public const int morningTick = 360;
	public const int nightTick = 1200;

	public GameState currentState = GameState.normal;
	public bool gameRunning;
	public int day;
	public int overnightSleepCounter;
	public int timeOfDayInTicks = morningTick;
	public float ticksAsFloat = morningTick;
	public DayTag todayTag;
	public SceneTag currentScene = SceneTag.reuseableNonGameScenes;
	public SceneTransition sceneTransition;
	public bool specialFeature_disableFarming;
	public bool loadingScene;

	/// <summary>
	/// The licence check: play is allowed only once the build has been validated.
	/// </summary>
	public static bool BuildIsAuth()
	{
		return MetaManager.allowPlay == MetaManager.BuildValidateState.success;
	}

	/// <summary>
	/// December and January count as winter, by the machine's calendar.
	/// </summary>
	public static bool WinterDate()
	{
		int month = DateTime.Now.Month;
		return month == 12 || month == 1;
	}

	void Update()
	{
		if (!gameRunning || loadingScene || !InNormalState())
			return;
		DataLibrary lib = DataLibrary.Get();
		float secondsPerTick = (lib != null && lib.timeBetweenTicks > 0f) ? lib.timeBetweenTicks : 1f;
		float perTick = (lib != null) ? lib.tickAmount : 1f;
		int lastTick = timeOfDayInTicks;
		ticksAsFloat += Time.deltaTime / secondsPerTick * perTick;
		if (ticksAsFloat >= ticksPerDay)
			ticksAsFloat -= ticksPerDay;
		timeOfDayInTicks = (int)ticksAsFloat;
		if (timeOfDayInTicks != lastTick)
			Tick(lastTick);
	}

	/// <summary>
	/// Each tick of the clock the player's ooblets work, the reconstitooters process, the effects of what the player ate
	/// run down a minute (one without a duration lasts until it is taken away) and the prompts (the bed's, by the hour)
	/// are worked out again; a player still up when the late night runs into morning falls asleep.
	/// </summary>
	void Tick(int lastTick)
	{
		UI_TooltipHUD.interactableChangedRecently = true;
		List<PlayerOoblet> ooblets = ManagerSingleton<OobletManager>.I().playerOoblets;
		for (int i = 0; i < ooblets.Count; i++)
			ooblets[i].Tick(timeOfDayInTicks);
		List<RegionData.ReconstitooterData> reconstitooters = ManagerSingleton<WorldManager>.I().reconstitooters;
		for (int i = 0; i < reconstitooters.Count; i++)
			reconstitooters[i].Process(1);
		HarvestedItem.PlayerEffect[] effects = ManagerSingleton<InventoryManager>.I().playerEffectSlots;
		for (int i = 0; i < effects.Length; i++)
			if (effects[i] != null && !effects[i].IsNull() && effects[i].duration > 0 && --effects[i].duration == 0)
				effects[i] = null;
		if (lastTick < morningTick && timeOfDayInTicks >= morningTick)
			SleeperBed.GoToSleep();
	}

	public bool IsNight()
	{
		return timeOfDayInTicks >= nightTick || timeOfDayInTicks < morningTick;
	}

	public void SetTodayTag(DayTag tag)
	{
		todayTag = tag;
		if (LightingSystem.instance != null)
			LightingSystem.instance.FetchAppropriateLightingSettings();
	}

	public bool InNormalState()
	{
		return currentState == GameState.normal;
	}

	public void GoToNormalState()
	{
		TransitionState(GameState.normal);
	}

	/// <summary>
	/// Sets the state at once. A cutscene opens the cutscene frame (after frameDelay seconds), leaving a cutscene
	/// closes it; cutscene_noFrame has none.
	/// </summary>
	public void TransitionState(GameState newState, float frameDelay = 0.25f)
	{
		GameState old = currentState;
		currentState = newState;
		if (newState == GameState.cutscene && old != GameState.cutscene)
		{
			if (frameDelay <= 0f)
				OpenCutsceneFrame();
			else
				StartCoroutine(OpenCutsceneFrameAfter(frameDelay));
		}
		else if (old == GameState.cutscene && newState != GameState.cutscene)
		{
			UI_CutsceneFrame.CloseLatest();
		}
	}

	IEnumerator OpenCutsceneFrameAfter(float delay)
	{
		yield return new WaitForSecondsRealtime(delay);
		if (currentState == GameState.cutscene)
			OpenCutsceneFrame();
	}

	void OpenCutsceneFrame()
	{
		if (UI_CutsceneFrame.instance != null && !UI_CutsceneFrame.instance.closing)
			return;
		ManagerSingleton<UIManager>.I().GetPanel<UI_CutsceneFrame>();
	}

	public SceneTag WhatSceneAreWeIn()
	{
		return currentScene;
	}

	/// <summary>
	/// Makes one object holding every event chain of the world, unless they are made already.
	/// </summary>
	public void CreateEventChains()
	{
		GameObject holder = GameObject.Find("EventChains");
		if (holder == null)
		{
			holder = new GameObject("EventChains");
			DontDestroyOnLoad(holder);
		}
		foreach (Type t in typeof(WorldEventChain).Assembly.GetTypes())
		{
			if (t.IsAbstract || !t.IsSubclassOf(typeof(WorldEventChain)))
				continue;
			if (holder.GetComponent(t) == null)
				holder.AddComponent(t);
		}
	}

	/// <summary>
	/// Loads the scene of sceneTransition: fades the screen out, loads it, puts the player at its entrance (or where
	/// the save left them) with their ooblets, the game's HUD and the context prompts (opened anew for each game
	/// scene), the shops' goods on its shelves, the player's buildings' decor, tells MetaManager and the wildlands
	/// (whose sign stands in town) which scene has loaded, and fades back in.
	/// </summary>
	public void BeginLoadScene()
	{
		if (sceneTransition == null || loadingScene)
			return;
		StartCoroutine(LoadSceneRoutine(sceneTransition));
	}

	IEnumerator LoadSceneRoutine(SceneTransition st)
	{
		loadingScene = true;
		SceneTag from = currentScene;
		if (ManagerSingleton<InputController>.HasInstance)
			ManagerSingleton<InputController>.instance.SceneBeginLoad();
		if (st.fadeOut > 0f && !FadeInFadeOut.TotallyBlack())
		{
			FadeInFadeOut.I().FadeToBlack(st.fadeOut, 0f, FadeInFadeOut.fademode.circle, null);
			yield return new WaitUntil(FadeInFadeOut.TotallyBlack);
		}

		UI_GameHUD.CloseLatest();
		UI_TooltipHUD.CloseLatest();
		AsyncOperation op = SceneManager.LoadSceneAsync(st.SceneName());
		while (!op.isDone)
			yield return null;

		currentScene = st.scene;
		foreach (RegionLog.StaticPickupData p in RegionLog.Get(st.scene).staticPickups)
			StaticPickup.Spawn(p, SceneInfo.Get(st.scene));
		bool gameScene = st.scene != SceneTag.reuseableNonGameScenes && st.scene != SceneTag.notApplicable && st.scene != SceneTag.emptyscene;
		if (gameScene)
		{
			PlacePlayer(st, from);
			ManagerSingleton<OobletManager>.I().InstancePlayerOoblets(st.scene);
			ManagerSingleton<ShopManager>.I().StockShelves();
			ManagerSingleton<WorldItemManager>.I().RenderPlayerBuildings(st.scene);
			gameRunning = true;
			ManagerSingleton<UIManager>.I().GetPanel<UI_GameHUD>();
			ManagerSingleton<UIManager>.I().GetPanel<UI_TooltipHUD>();
			if (UI_QuestOnlyHUD.instance != null)
				UI_QuestOnlyHUD.instance.Close();
		}
		else
		{
			gameRunning = false;
		}
		if (ManagerSingleton<InputController>.HasInstance)
			ManagerSingleton<InputController>.instance.SceneLoaded();
		if (LightingSystem.instance != null)
			LightingSystem.instance.FetchAppropriateLightingSettings();
		if (gameScene && st.enterNormalMode)
			TransitionState(GameState.normal);
		if (gameScene && st.customEntrance == "null")
			BeginIntro();
		MetaManager.I().SceneLoaded(st.SceneName(), st.scene);
		WildlandsController.SceneWasLoaded(st.scene);

		if (st.fadeIn > 0f)
			yield return FadeInFadeOut.I().BeginFadeToNotBlack(st.fadeIn, 0f, FadeInFadeOut.fademode.circle);
		loadingScene = false;
	}

	/// <summary>
	/// A new game's full intro, whose load has no entrance (UI_NewMainMenu.LaunchViaScenario): the scene's boat
	/// brings the player in; when the ride ends the screen goes black, the player gets off, and play begins.
	/// </summary>
	void BeginIntro()
	{
		NewBoatCutscene boat = FindObjectOfType<NewBoatCutscene>();
		if (boat == null)
			return;
		boat.endAction += () => FadeInFadeOut.I().FadeToBlack(1f, 0f, FadeInFadeOut.fademode.circle, () =>
		{
			GoToNormalState();
			StartCoroutine(FadeInFadeOut.I().BeginFadeToNotBlack(1f, 0.5f, FadeInFadeOut.fademode.circle));
		});
		boat.BeginCutscene();
	}

	void PlacePlayer(SceneTransition st, SceneTag from)
	{
		if (!Player.HasInstance)
		{
			DataLibrary lib = DataLibrary.Get();
			if (lib == null || lib.playerPrefab2 == null)
				return;
			DontDestroyOnLoad(Instantiate(lib.playerPrefab2));
			if (!Player.HasInstance)
				return;
			ManagerSingleton<InventoryManager>.I().RefreshHeldItem(ManagerSingleton<InventoryManager>.I().SelectedHotbarItem());
		}
		if (st.travelMode == SceneTransition.TravelMode.fromSave)
		{
			Player.instance.Teleport(MetaManager.I().lastKnownPosition, MetaManager.I().lastKnownRotation);
			return;
		}
		SceneEntrance entrance = SceneEntrance.Find(from, st.customEntrance);
		if (entrance != null && entrance.Player() != null)
			Player.instance.Teleport(entrance.Player());
	}
}
