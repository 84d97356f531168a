using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the WorldManager: the town tasks, the NPCs' states, the player's club, the wildlands'
	/// level, the towers and the orders on the Plennys boards (their items by their UUIDs).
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
		public Order[] questBoardQuests = new Order[0];
		public Order[] plentysPlusQuests = new Order[0];

		[Serializable]
		public class Order
		{
			public QuestBoardQuest order;
			public string[] items = new string[0];
		}

		static Order[] Saved(List<QuestBoardQuest> board)
		{
			return board.ConvertAll(q => new Order { order = q, items = Array.ConvertAll(q.wanted_itm, NewSaveManager.SavedItem) }).ToArray();
		}

		static List<QuestBoardQuest> Loaded(Order[] orders)
		{
			return new List<QuestBoardQuest>(Array.ConvertAll(orders, o =>
			{
				o.order.wanted_itm = Array.ConvertAll(o.items, NewSaveManager.LoadedItem<CollectableItem>);
				return o.order;
			}));
		}

		public void Save(NewSaveManager sm, WorldManager src)
		{
			sm.SD().listOfWorldManager.Add(this);
			townProjects = src.townProjects;
			npcStatuses = src.npcStatuses.ToArray();
			playerClubhouse = (int)src.playerClubhouse;
			wildlandsLevel = src.wildlandsLevel;
			wildlandsPoints = src.wildlandsPoints;
			towerStates = src.towerStates;
			questBoardQuests = Saved(src.questBoardQuests);
			plentysPlusQuests = Saved(src.plentysPlusQuests);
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
			dest.questBoardQuests = Loaded(questBoardQuests);
			dest.plentysPlusQuests = Loaded(plentysPlusQuests);
			return dest;
		}
	}
}
