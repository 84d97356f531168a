using UnityEngine;

/// <summary>
/// How a new game begins: the scene it starts in, how it starts (the full intro or straight into play), the
/// day, hour and weather of its first day, and the player's hair.
/// </summary>
public class StartingScenario : ScriptableObject
{
	public enum GameInitType
	{
		normal,
		quickstart_normal,
		fullTutorialIntroScene,
	}

	public string visualName;
	[TextArea]
	public string description;
	public SceneTag defaultScene = SceneTag.playerFarm;
	public GameInitType gameInitType;
	public int startingDay;
	public int startingTick = GameManager.morningTick;
	public GameManager.DayTag startingWeather;
	public HairMeshItem startingHair;

	/// <summary>
	/// The scenario of the game being started or played.
	/// </summary>
	public static StartingScenario Get()
	{
		return MetaManager.I().currentScenario;
	}

	/// <summary>
	/// Sets the clock and weather of the new game's first day and the player's hair, and begins that day: the player
	/// rested, the day-one recipes known, today's challenges and herds.
	/// </summary>
	public void Initialize()
	{
		GameManager gm = ServiceSingleton<GameManager>.I();
		gm.day = startingDay;
		gm.overnightSleepCounter = 0;
		gm.timeOfDayInTicks = startingTick;
		gm.ticksAsFloat = startingTick;
		gm.todayTag = startingWeather;
		ManagerSingleton<InventoryManager>.I().hair = startingHair;
		ManagerSingleton<InventoryManager>.I().currentPlayerEnergy = NumberLibrary.PlayerEnergySize(false);
		CraftingRecipe.DayOneAutoUnlock();
		ManagerSingleton<QuestManager>.I().BeginDailyChallenges();
		RegionLog.ResetHerds_STATIC(startingWeather == GameManager.DayTag.gleamy);
	}
}
