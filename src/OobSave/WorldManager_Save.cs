using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the WorldManager: the town tasks, the NPCs' states, the player's club, the wildlands'
	/// level and the towers.
	/// </summary>
	[Serializable]
	public class WorldManager_Save : SaveData<WorldManager>
	{
		public TownProjectState[] townProjects = new TownProjectState[0];
		public NPCStatus[] npcStatuses = new NPCStatus[0];
		public int playerClubhouse;
		public int wildlandsLevel;
		public float wildlandsPoints;
		public bool[] towerStates;

		public void Save(NewSaveManager sm, WorldManager src)
		{
			sm.SD().listOfWorldManager.Add(this);
			townProjects = src.townProjects;
			npcStatuses = src.npcStatuses.ToArray();
			playerClubhouse = (int)src.playerClubhouse;
			wildlandsLevel = src.wildlandsLevel;
			wildlandsPoints = src.wildlandsPoints;
			towerStates = src.towerStates;
		}

		public override WorldManager Load(NewSaveManager sm)
		{
			WorldManager dest = ManagerSingleton<WorldManager>.I();
			dest.townProjects = townProjects;
			dest.npcStatuses = new List<NPCStatus>(npcStatuses);
			dest.playerClubhouse = (Clubhouse)playerClubhouse;
			dest.wildlandsLevel = wildlandsLevel;
			dest.wildlandsPoints = wildlandsPoints;
			dest.towerStates = towerStates;
			return dest;
		}
	}
}
