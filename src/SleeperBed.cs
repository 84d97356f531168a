using UnityEngine;

/// <summary>
/// The player's bed, and the hours of sleep: bedtime comes at 22:00, and after midnight the player is up late.
/// </summary>
public class SleeperBed : MonoBehaviour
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
}
