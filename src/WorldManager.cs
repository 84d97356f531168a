using System;
using System.Collections.Generic;
using TownProjects;
using UnityEngine;

/// <summary>
/// The state of the world that lasts across scenes and days: town projects, regions, NPC states, research,
/// the quest boards, the wildlands level and the running event chains.
/// </summary>
public class WorldManager : ManagerSingleton<WorldManager>
{
	public TownProjectState[] townProjects = new TownProjectState[0];
	public List<RegionLog> regionLogs = new List<RegionLog>();
	public List<RegionData.ReconstitooterData> reconstitooters = new List<RegionData.ReconstitooterData>();
	/// <summary>
	/// What the player has put in each donation box (DepositTest), by box.
	/// </summary>
	public Dictionary<string, InventoryContainer> deposits = new Dictionary<string, InventoryContainer>();
	public List<NPCStatus> npcStatuses = new List<NPCStatus>();
	public List<NPCName> hankerNPCs = new List<NPCName>();
	/// <summary>
	/// The letters in the player's mailbox, oldest first.
	/// </summary>
	public List<SentMail> mailbox = new List<SentMail>();

	public List<ResearchOoblet> rugnoliasResearch = new List<ResearchOoblet>();

	public List<QuestBoardQuest> questBoardQuests = new List<QuestBoardQuest>();
	public List<QuestBoardQuest> plentysPlusQuests = new List<QuestBoardQuest>();
	public int questBoardTier;

	public int wildlandsLevel;
	public float wildlandsPoints;

	/// <summary>
	/// On or off, for each OobnetSignal.Tower.
	/// </summary>
	public bool[] towerStates;
	public Clubhouse playerClubhouse;

	public bool alertedToday_sleepSoon;
	public bool photoWallEverLookedAt;

	[NonSerialized]
	public List<WorldEventChain> currentEventChains;

	public bool currentEventChainsExist => currentEventChains != null;

	/// <summary>
	/// One species at one rarity that Rugnolia has researched with the scanner.
	/// </summary>
	[Serializable]
	public class ResearchOoblet
	{
		public OobletSpecies species;
		public OobletSpeciesData.SpeciesVariation.Rarity rarity;

		static readonly OobletSpeciesData.SpeciesVariation.Rarity[] rarities = new OobletSpeciesData.SpeciesVariation.Rarity[]
		{
			OobletSpeciesData.SpeciesVariation.Rarity.common,
			OobletSpeciesData.SpeciesVariation.Rarity.unusual,
			OobletSpeciesData.SpeciesVariation.Rarity.gleamy,
		};

		public static bool OobletHasBeenResearched(OobletSpecies species, OobletSpeciesData.SpeciesVariation.Rarity rarity)
		{
			List<ResearchOoblet> research = ManagerSingleton<WorldManager>.I().rugnoliasResearch;
			if (research == null) return false;
			for (int i = 0; i < research.Count; i++)
			{
				if (research[i].species == species && research[i].rarity == rarity)
					return true;
			}
			return false;
		}

		public static bool OobletHasBeenResearched(OobletStats oob)
		{
			return OobletHasBeenResearched(oob.oobletType.species, oob.rarity);
		}

		public static bool OobletHasBeenResearched_AnyRarity(OobletSpecies species)
		{
			for (int i = 0; i < rarities.Length; i++)
			{
				if (OobletHasBeenResearched(species, rarities[i]))
					return true;
			}
			return false;
		}

		public static bool OobletHasBeenResearched_AllRarities(OobletSpecies species)
		{
			for (int i = 0; i < rarities.Length; i++)
			{
				if (!OobletHasBeenResearched(species, rarities[i]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// The ooblet the scanner takes: the first of the player's ooblets following now (in the world) whose
		/// species and rarity are not researched yet; null when none is.
		/// </summary>
		public static OobletStats GetNonResearchedOoblet()
		{
			List<PlayerOoblet> owned = ManagerSingleton<OobletManager>.I().playerOoblets;
			for (int i = 0; i < owned.Count; i++)
			{
				OobletStats oob = owned[i] == null ? null : owned[i].stats;
				if (oob != null && oob.status == OobletStats.Status.following && oob.oobletInWorld != null && !OobletHasBeenResearched(oob))
					return oob;
			}
			return null;
		}
	}

	/// <summary>
	/// Puts an NPC's model in the world at the hook. registerInScene: the NPC's status knows it as the one in the
	/// scene; stayStill: it does not walk by itself.
	/// </summary>
	public NPCController InstanceNPC(NPCName npc, Transform hook, bool registerInScene = true, bool stayStill = false)
	{
		StaticNPCData data = StaticNPCData.Get(npc);
		GameObject go = data.prefab != null ? Instantiate(data.prefab, hook.position, hook.rotation) : new GameObject(npc.ToString());
		go.transform.position = hook.position;
		go.transform.rotation = hook.rotation;
		NPCController controller = go.GetComponent<NPCController>();
		if (controller == null) controller = go.AddComponent<NPCController>();
		controller.npc = npc;
		controller.stayStill = stayStill;
		if (registerInScene)
			NPCStatus.Get(npc).npcInScene = controller;
		return controller;
	}

	/// <summary>
	/// The ooblets of today's herds in every region.
	/// </summary>
	public List<OobletStats> GetTodaysOoblets()
	{
		List<OobletStats> res = new List<OobletStats>();
		for (int i = 0; i < regionLogs.Count; i++)
		{
			if (regionLogs[i].herdLogs == null) continue;
			for (int j = 0; j < regionLogs[i].herdLogs.Length; j++)
			{
				HerdLog herd = regionLogs[i].herdLogs[j];
				if (herd == null || herd.ooblets == null) continue;
				res.AddRange(herd.ooblets);
			}
		}
		return res;
	}
}
