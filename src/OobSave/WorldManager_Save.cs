/*
 * Saves and restores the world singleton. Plain data is copied across. Every object that refers to
 * items keeps its deserialized form, paired with a parallel string array of item UUIDs, and on
 * load those items are written back by index into the same objects. The deposits dictionary is
 * flattened into a Deposit array. Load writes into the existing WorldManager rather than creating
 * one.
 */
using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the WorldManager: the town tasks, the NPCs' states, the player's club, the wildlands'
	/// level, the towers, the orders on the Plennys boards, what lies in each region, the letters in the mailbox and
	/// the reconstitooters' queues (their items by their UUIDs), what is in the donation boxes (by box, each cell's
	/// item by its UUID and its amount), the ooblets Rugnolia has researched, and whether the photo wall was ever
	/// looked at (kept with the wall in the InventoryManager's record). Today's herds are not kept: a load gives the
	/// day its own.
	/// </summary>
	[Serializable]
	public class WorldManager_Save : SaveData<WorldManager>
	{
		/// <summary>
		/// townProjects and towerStates are arrays assigned by reference in both Save and Load, so
		/// the record and the manager share them, unlike the lists, which are copied.
		/// </summary>
		public TownProjectState[] townProjects = new TownProjectState[0];
		public NPCStatus[] npcStatuses = new NPCStatus[0];
		/// <summary>
		/// Stored as the Clubhouse enum's int value and cast back on load.
		/// </summary>
		public int playerClubhouse;
		public int wildlandsLevel;
		public float wildlandsPoints;
		public bool[] towerStates;
		public Order[] questBoardQuests = new Order[0];
		public Order[] plentysPlusQuests = new Order[0];
		public Region[] regionLogs = new Region[0];
		public Letter[] mailbox = new Letter[0];
		public Reconstitooter[] reconstitooters = new Reconstitooter[0];
		public Deposit[] deposits = new Deposit[0];
		public WorldManager.ResearchOoblet[] rugnoliasResearch = new WorldManager.ResearchOoblet[0];
		public bool photoWallEverLookedAt;

		/// <summary>
		/// items runs parallel to order.wanted_itm, one UUID per wanted item.
		/// </summary>
		[Serializable]
		public class Order
		{
			public QuestBoardQuest order;
			public string[] items = new string[0];
		}

		/// <summary>
		/// items runs parallel to staticPickups, one UUID per pickup.
		/// </summary>
		[Serializable]
		public class Region
		{
			public SceneTag scene;
			public int daysSinceMysteryCan;
			public RegionLog.StaticPickupData[] staticPickups = new RegionLog.StaticPickupData[0];
			public string[] items = new string[0];
		}

		/// <summary>
		/// mailTemplate holds the mail asset's name, or an empty string when the letter has none.
		/// items runs parallel to customGift.items.
		/// </summary>
		[Serializable]
		public class Letter
		{
			public SentMail letter;
			public string mailTemplate = "";
			public string[] items = new string[0];
		}

		[Serializable]
		public class Reconstitooter
		{
			public RegionData.ReconstitooterData machine;
			public string[] items = new string[0];
		}

		/// <summary>
		/// items and amounts run parallel, one entry per cell of the box's container.
		/// </summary>
		[Serializable]
		public class Deposit
		{
			public string box = "";
			public string[] items = new string[0];
			public int[] amounts = new int[0];
		}

		static Order[] Saved(List<QuestBoardQuest> board)
		{
			return board.ConvertAll(q => new Order { order = q, items = Array.ConvertAll(q.wanted_itm, NewSaveManager.SavedItem) }).ToArray();
		}

		/// <summary>
		/// Changes the deserialized orders in place and returns those same objects.
		/// </summary>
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
			regionLogs = src.regionLogs.ConvertAll(r => new Region { scene = r.scene, daysSinceMysteryCan = r.daysSinceMysteryCan, staticPickups = r.staticPickups.ToArray(),
				items = r.staticPickups.ConvertAll(p => NewSaveManager.SavedItem(p.item)).ToArray() }).ToArray();
			// customGift and its items are dereferenced for every letter, so each letter must have
			// a gift array, even an empty one.
			mailbox = src.mailbox.ConvertAll(m => new Letter { letter = m, mailTemplate = m.mailTemplate == null ? "" : m.mailTemplate.name,
				items = Array.ConvertAll(m.customGift.items, i => NewSaveManager.SavedItem(i.itm)) }).ToArray();
			reconstitooters = src.reconstitooters.ConvertAll(r => new Reconstitooter { machine = r,
				items = r.processingItems.ConvertAll(p => NewSaveManager.SavedItem(p.item)).ToArray() }).ToArray();
			// The order of the Deposit array follows the dictionary's enumeration order, and each
			// box keeps its key.
			deposits = new List<KeyValuePair<string, InventoryContainer>>(src.deposits).ConvertAll(d => new Deposit { box = d.Key,
				items = d.Value.itms.ConvertAll(c => NewSaveManager.SavedItem(c.template)).ToArray(), amounts = d.Value.itms.ConvertAll(c => c.amt).ToArray() }).ToArray();
			rugnoliasResearch = src.rugnoliasResearch.ToArray();
			photoWallEverLookedAt = src.photoWallEverLookedAt;
		}

		public override WorldManager Load(NewSaveManager sm)
		{
			// The fields are overwritten on the live singleton.
			WorldManager dest = ManagerSingleton<WorldManager>.I();
			dest.townProjects = townProjects;
			dest.npcStatuses = new List<NPCStatus>(npcStatuses);
			dest.playerClubhouse = (Clubhouse)playerClubhouse;
			dest.wildlandsLevel = wildlandsLevel;
			dest.wildlandsPoints = wildlandsPoints;
			dest.towerStates = towerStates;
			dest.questBoardQuests = Loaded(questBoardQuests);
			dest.plentysPlusQuests = Loaded(plentysPlusQuests);
			dest.regionLogs = new List<RegionLog>(Array.ConvertAll(regionLogs, r =>
			{
				// Needs staticPickups to be at least as long as items, which holds when both came
				// from the same log in Save.
				for (int i = 0; i < r.items.Length; i++)
					r.staticPickups[i].item = NewSaveManager.LoadedItem<CollectableItem>(r.items[i]);
				return new RegionLog { scene = r.scene, daysSinceMysteryCan = r.daysSinceMysteryCan, staticPickups = new List<RegionLog.StaticPickupData>(r.staticPickups) };
			}));
			dest.mailbox = new List<SentMail>(Array.ConvertAll(mailbox, l =>
			{
				// An empty name means no template. Otherwise the asset is loaded from Resources
				// under "Mail/" plus its name.
				l.letter.mailTemplate = l.mailTemplate == "" ? null : UnityEngine.Resources.Load<SendableMailData>("Mail/" + l.mailTemplate);
				for (int i = 0; i < l.items.Length; i++)
					l.letter.customGift.items[i].itm = NewSaveManager.LoadedItem<CollectableItem>(l.items[i]);
				return l.letter;
			}));
			dest.reconstitooters = new List<RegionData.ReconstitooterData>(Array.ConvertAll(reconstitooters, r =>
			{
				for (int i = 0; i < r.items.Length; i++)
					r.machine.processingItems[i].item = NewSaveManager.LoadedItem<CollectableItem>(r.items[i]);
				return r.machine;
			}));
			dest.deposits = new Dictionary<string, InventoryContainer>();
			foreach (Deposit d in deposits)
			{
				// Cells are assigned by index, so a container built with d.items.Length must
				// already hold that many entries in itms.
				dest.deposits[d.box] = new InventoryContainer(d.items.Length);
				for (int i = 0; i < d.items.Length; i++)
					dest.deposits[d.box].itms[i] = new InventoryCell(NewSaveManager.LoadedItem<CollectableItem>(d.items[i]), d.amounts[i]);
			}
			dest.rugnoliasResearch = new List<WorldManager.ResearchOoblet>(rugnoliasResearch);
			dest.photoWallEverLookedAt = photoWallEverLookedAt;
			return dest;
		}
	}
}
