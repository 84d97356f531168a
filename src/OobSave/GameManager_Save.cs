using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the GameManager: the day the game is on, its time and its weather, and the nights slept
	/// (which the wildlands challenge counts its days by).
	/// </summary>
	[Serializable]
	public class GameManager_Save : SaveData<GameManager>
	{
		public int day;
		public int overnightSleepCounter;
		public int timeOfDayInTicks = GameManager.morningTick;
		public int todayTag;

		public void Save(NewSaveManager sm, GameManager src)
		{
			sm.SD().listOfGameManager.Add(this);
			day = src.day;
			overnightSleepCounter = src.overnightSleepCounter;
			timeOfDayInTicks = src.timeOfDayInTicks;
			todayTag = (int)src.todayTag;
		}

		public override GameManager Load(NewSaveManager sm)
		{
			GameManager dest = ServiceSingleton<GameManager>.I();
			dest.day = day;
			dest.overnightSleepCounter = overnightSleepCounter;
			dest.ticksAsFloat = dest.timeOfDayInTicks = timeOfDayInTicks;
			dest.todayTag = (GameManager.DayTag)todayTag;
			return dest;
		}
	}
}
