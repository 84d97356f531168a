using UnityEngine;

/// <summary>
/// The player's bed, and the hours of sleep: bedtime comes at 22:00 (sooner after a Sleepy Tea), and after midnight the player is up late. Going
/// to bed (or staying up until morning) ends the day: its summary opens, and when it is done the next day begins.
/// </summary>
public class SleeperBed : MonoBehaviour, IInteractable
{
	public const int sleepSoonTick = 22 * 60;

	public static TextObject goToSleep;
	public static TextObject notSleepyYet;

	public static void LocalizeStrings()
	{
		goToSleep = TextObject.Create("SleeperBed/goToSleep", "Go to sleep");
		notSleepyYet = TextObject.Create("SleeperBed/notSleepyYet", "I'm not sleepy yet");
	}

	static bool Running()
	{
		return ServiceSingleton<GameManager>.instance != null && ServiceSingleton<GameManager>.instance.gameRunning;
	}

	/// <summary>
	/// Past midnight, before morning.
	/// </summary>
	public static bool SleepWindow_LateNight()
	{
		return Running() && ServiceSingleton<GameManager>.instance.timeOfDayInTicks < GameManager.morningTick;
	}

	/// <summary>
	/// From 22:00 to midnight.
	/// </summary>
	public static bool SleepSoon()
	{
		return Running() && ServiceSingleton<GameManager>.instance.timeOfDayInTicks >= sleepSoonTick;
	}

	/// <summary>
	/// The day's waking hours, from morning to 22:00.
	/// </summary>
	public static bool NoSleepWindow()
	{
		if (!Running())
			return true;
		int t = ServiceSingleton<GameManager>.instance.timeOfDayInTicks;
		return t >= GameManager.morningTick && t < sleepSoonTick;
	}

	/// <summary>
	/// Sleepy Tea lets the player sleep in the daytime too, until the next morning.
	/// </summary>
	static bool Sleepy()
	{
		return !NoSleepWindow() || ManagerSingleton<InventoryManager>.I().ActiveEffect(HarvestedItem.ItemConsumeEffect.sleepyTea) != null;
	}

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public string[] FetchHeaders()
	{
		return new string[] { "simple", (Sleepy() ? goToSleep : notSleepyYet).ToString() };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0 && Sleepy())
			i.completeAction += GoToSleep;
	}

	/// <summary>
	/// The day ends: the world holds still while the day's summary and the panels after it are up; the last of them
	/// begins the next day.
	/// </summary>
	public static void GoToSleep(PlayerInteraction i = null)
	{
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene_noFrame);
		ManagerSingleton<UIManager>.I().GetPanel<UI_DaySummary>();
		UI_DaySummary.action += WakeUp;
	}

	/// <summary>
	/// The next day's morning, the player rested.
	/// </summary>
	static void WakeUp()
	{
		GameManager gm = ServiceSingleton<GameManager>.I();
		gm.day++;
		gm.timeOfDayInTicks = GameManager.morningTick;
		gm.ticksAsFloat = GameManager.morningTick;
		ManagerSingleton<InventoryManager>.I().currentPlayerEnergy = NumberLibrary.PlayerEnergySize(false);
		ManagerSingleton<InventoryManager>.I().playerEffectSlots[(int)HarvestedItem.ItemConsumeEffect.sleepyTea] = null;
		gm.GoToNormalState();
	}
}
