using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the ArcadeMinigamesManager: each minigame's high-score table, best first (the minigame of
	/// each line beside it).
	/// </summary>
	[Serializable]
	public class MinigamesArcadeMinigamesManager_Save : SaveData<Minigames.ArcadeMinigamesManager>
	{
		public string[] minigameIDs = new string[0];
		public Minigames.ArcadeHighScoreContext[] highScores = new Minigames.ArcadeHighScoreContext[0];

		public void Save(NewSaveManager sm, Minigames.ArcadeMinigamesManager src)
		{
			sm.SD().listOfMinigamesArcadeMinigamesManager.Add(this);
			List<string> ids = new List<string>();
			List<Minigames.ArcadeHighScoreContext> scores = new List<Minigames.ArcadeHighScoreContext>();
			foreach (KeyValuePair<string, List<Minigames.ArcadeHighScoreContext>> table in src.highScores)
			{
				table.Value.ForEach(s => ids.Add(table.Key));
				scores.AddRange(table.Value);
			}
			minigameIDs = ids.ToArray();
			highScores = scores.ToArray();
		}

		/// <summary>
		/// Entered again best first, each table comes back in its order.
		/// </summary>
		public override Minigames.ArcadeMinigamesManager Load(NewSaveManager sm)
		{
			Minigames.ArcadeMinigamesManager dest = ManagerSingleton<Minigames.ArcadeMinigamesManager>.I();
			dest.highScores.Clear();
			for (int i = 0; i < highScores.Length; i++)
			{
				dest.AddHighScore(minigameIDs[i], highScores[i].name, highScores[i].score, highScores[i].isPlayerScore);
			}
			return dest;
		}
	}
}
