using System;

namespace OobSave
{
	/// <summary>
	/// The saved record of the GameManager: the day the game is on.
	/// </summary>
	[Serializable]
	public class GameManager_Save : SaveData<GameManager>
	{
		public int day;

		public void Save(NewSaveManager sm, GameManager src)
		{
			sm.SD().listOfGameManager.Add(this);
			day = src.day;
		}

		public override GameManager Load(NewSaveManager sm)
		{
			GameManager dest = ServiceSingleton<GameManager>.I();
			dest.day = day;
			return dest;
		}
	}
}
