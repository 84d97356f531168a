/*
 * Saves and restores the quest singleton's progress. Event-chain states are stored as plain ints
 * and cast back to each chain's enum. Quests and daily challenges become QuestRecords that keep
 * the QuestStatus itself, with sub-quest items swapped for UUIDs, and they find their assets by
 * name again on load. The wildlands challenge is stored whole, with its reward item restored
 * separately. Load writes into the existing QuestManager.
 */
using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the QuestManager: the states of the event chains, their flags, the sleeps counted
	/// towards Tippy Top, the begun quests (by their asset's name) and today's challenges (by their template's name),
	/// each with its steps and progress; the wildlands challenge (its reward's item by its UUID), the seed in the
	/// wildlands' box (by its UUID) and the spots where lost ooblets hide.
	/// </summary>
	[Serializable]
	public class QuestManager_Save : SaveData<QuestManager>
	{
		/// <summary>
		/// These ints are the enum values themselves, so reordering or renumbering a chain's
		/// EventState changes what an existing save means.
		/// </summary>
		public int cola_state;
		public int mamoonia_state;
		public int nullwhere_state;
		public int portforward2_state;
		public int pantsabearHill_state;
		public int tippyTop_state;
		public int dirigible_state;
		public int oobnet_state;
		public int halloween_state;
		public int oobletIslands_state;
		public int bungleHQ_state;
		public int townProjects_state;
		public bool[] eventBools = new bool[0];
		public int tippytopBecomeActiveAfterSleepCount;
		public QuestRecord[] quests = new QuestRecord[0];
		public QuestRecord[] dailyChallenges = new QuestRecord[0];
		public bool hasWildlandsChallenge;
		public WildlandsChallenge wildlandsC;
		public string wildlandsReward = "";
		public string wildlandsBoxItem = "";
		public int wildlandsBoxAmount;
		public string[] usedFindSpots = new string[0];

		/// <summary>
		/// A quest with its steps and progress; the steps' items are kept by their UUIDs.
		/// </summary>
		[Serializable]
		public class QuestRecord
		{
			public string name;
			public QuestStatus quest;
			public string[] items = new string[0];

			public QuestRecord() { }

			/// <summary>
			/// items gets one entry per sub-quest, in order, which lets Loaded put each item back
			/// by index.
			/// </summary>
			public QuestRecord(string name, QuestStatus quest)
			{
				this.name = name;
				this.quest = quest;
				items = Array.ConvertAll(quest.subQuests, q => NewSaveManager.SavedItem(q.item));
			}

			/// <summary>
			/// Reuses the deserialized QuestStatus and reattaches its data and sub-quest items.
			/// quest.subQuests must hold at least as many entries as items. Daily challenges pass
			/// null data.
			/// </summary>
			public QuestStatus Loaded(QuestData data)
			{
				quest.data = data;
				for (int i = 0; i < items.Length; i++)
				{
					quest.subQuests[i].item = NewSaveManager.LoadedItem<CollectableItem>(items[i]);
				}
				return quest;
			}
		}

		public void Save(NewSaveManager sm, QuestManager src)
		{
			sm.SD().listOfQuestManager.Add(this);
			cola_state = (int)src.cola_state;
			mamoonia_state = (int)src.mamoonia_state;
			nullwhere_state = (int)src.nullwhere_state;
			portforward2_state = (int)src.portforward2_state;
			pantsabearHill_state = (int)src.pantsabearHill_state;
			tippyTop_state = (int)src.tippyTop_state;
			dirigible_state = (int)src.dirigible_state;
			oobnet_state = (int)src.oobnet_state;
			halloween_state = (int)src.halloween_state;
			oobletIslands_state = (int)src.oobletIslands_state;
			bungleHQ_state = (int)src.bungleHQ_state;
			townProjects_state = (int)src.townProjects_state;
			eventBools = src.eventBools.ToArray();
			tippytopBecomeActiveAfterSleepCount = src.tippytopBecomeActiveAfterSleepCount;
			// A quest is keyed by its data asset's name, and Load reloads that asset from
			// Resources under "Quests/", e.g. a quest whose asset is named X loads "Quests/X".
			quests = src.quests.ConvertAll(q => new QuestRecord(q.data.name, q)).ToArray();
			// A challenge is keyed by its template's name. On load the template is found by name
			// in QuestLibrary's dailyChallenges, and a name not found there leaves the template
			// null.
			dailyChallenges = src.dailyChallenges.ConvertAll(c => new QuestRecord(c.template.name, c.quest)).ToArray();
			hasWildlandsChallenge = src.wildlandsC != null;
			wildlandsC = src.wildlandsC;
			// The ?. chain passes null to SavedItem when there is no challenge or no custom
			// reward, or when the reward's item is not a CollectableItem.
			wildlandsReward = NewSaveManager.SavedItem(src.wildlandsC?.customReward?.item as CollectableItem);
			// wildlandsBoxCell is dereferenced directly, so it must exist when saving.
			wildlandsBoxItem = NewSaveManager.SavedItem(src.wildlandsBoxCell.template);
			wildlandsBoxAmount = src.wildlandsBoxCell.amt;
			usedFindSpots = src.usedFindSpots.ToArray();
		}

		public override QuestManager Load(NewSaveManager sm)
		{
			// The existing singleton's fields are overwritten in place.
			QuestManager dest = ManagerSingleton<QuestManager>.I();
			dest.cola_state = (EventChain_Cola_A.EventState)cola_state;
			dest.mamoonia_state = (EventChain_Mamoonia.EventState)mamoonia_state;
			dest.nullwhere_state = (EventChain_NullwhereTrail3.EventState)nullwhere_state;
			dest.portforward2_state = (EventChain_PortForward.EventState)portforward2_state;
			dest.pantsabearHill_state = (EventChain_PantsabearHill.EventState)pantsabearHill_state;
			dest.tippyTop_state = (EventChain_TippyTop.EventState)tippyTop_state;
			dest.dirigible_state = (EventChain_Dirigible.EventState)dirigible_state;
			dest.oobnet_state = (EventChain_Oobnet.EventState)oobnet_state;
			dest.halloween_state = (EventChain_HalloweenEvent.EventState)halloween_state;
			dest.oobletIslands_state = (EventChain_OobletIslands.EventState)oobletIslands_state;
			dest.bungleHQ_state = (EventChain_BungleHQ.EventState)bungleHQ_state;
			dest.townProjects_state = (EventChain_TownProjects.EventState)townProjects_state;
			dest.eventBools = new List<bool>(eventBools);
			dest.tippytopBecomeActiveAfterSleepCount = tippytopBecomeActiveAfterSleepCount;
			dest.quests = new List<QuestStatus>(Array.ConvertAll(quests, r => r.Loaded(UnityEngine.Resources.Load<QuestData>("Quests/" + r.name))));
			dest.dailyChallenges = new List<QuestManager.DailyChallenge>(Array.ConvertAll(dailyChallenges, r => new QuestManager.DailyChallenge { template = Array.Find(QuestLibrary.Get().dailyChallenges, t => t.name == r.name), quest = r.Loaded(null) }));
			// A record always holds a challenge object; hasWildlandsChallenge says whether there was one.
			dest.wildlandsC = hasWildlandsChallenge ? wildlandsC : null;
			// dest.wildlandsC already refers to this same object, so setting the reward item here
			// also updates the manager's challenge.
			if (hasWildlandsChallenge && wildlandsC.customReward != null)
				wildlandsC.customReward.item = NewSaveManager.LoadedItem<CollectableItem>(wildlandsReward);
			// The box always loads as a cell, built from whatever LoadedItem returns for the saved
			// UUID and the saved amount.
			dest.wildlandsBoxCell = new InventoryCell(NewSaveManager.LoadedItem<CollectableItem>(wildlandsBoxItem), wildlandsBoxAmount);
			dest.usedFindSpots = new List<string>(usedFindSpots);
			return dest;
		}
	}
}
