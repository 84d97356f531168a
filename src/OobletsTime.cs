using System;

/// <summary>
/// A moment of the game's own calendar: the day and the minute of the day (the clock's ticks), as a job or a journey
/// stores when it ends.
/// </summary>
[Serializable]
public class OobletsTime
{
	public int day;
	public float minute;

	/// <summary>
	/// The game's time now; exact keeps the part of the minute that has run, else the whole minute.
	/// </summary>
	public static OobletsTime Now(bool exact)
	{
		OobletsTime now = new OobletsTime();
		GameManager gm = ServiceSingleton<GameManager>.I();
		now.day = gm.day;
		now.minute = exact ? gm.ticksAsFloat : gm.timeOfDayInTicks;
		return now;
	}
}
