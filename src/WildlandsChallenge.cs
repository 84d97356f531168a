/*
 * Keeps one challenge at a time in QuestManager.wildlandsC. Each night NewDay does one of two
 * things. With no challenge, it makes one through Get(true) and Create, which pick a random type,
 * seed, deadline, species and reward; for findOoblet, Create also reserves a hiding spot and sets
 * OobletManager's hiding ooblet. With a challenge that is done or past its deadline, it clears the
 * challenge and frees its spot. ReadyToBeDone checks the type's goal against the seed box, the
 * guest ooblet owners or the watered plants; BeDone then takes the seed and adds points. Header
 * and Details build the shown text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wildlands' challenge of the moment (QuestManager.wildlandsC): give a seed of an ooblet, find a hiding
/// ooblet, or water wilted plants, before its last day. Done, it moves the wildlands level on.
/// </summary>
[Serializable]
public class WildlandsChallenge
{
	public enum WildlandsChallengeType
	{
		giveSeed,
		findOoblet,
		waterPlants,
	}

	public WildlandsChallengeType wildlandsChallengeType;
	public OobletSpecies ooblet;
	/// <summary>
	/// Only waterPlants sets this; the other types keep 1, and ReadyToBeDone counts any value of 0
	/// or less as already met.
	/// </summary>
	public int targetAmount = 1;
	/// <summary>
	/// Holds the indexes of watered plants. WateredCount counts each distinct index once, so {2, 5,
	/// 5} counts as 2.
	/// </summary>
	public int[] completedIndexes;
	public int questSeed;
	public string findOobSpawnSpot;
	/// <summary>
	/// The deadline is on the overnightSleepCounter scale; NewDay clears the challenge on the first
	/// night the counter reaches it.
	/// </summary>
	public int endsOnDay;
	/// <summary>
	/// Past the last level: done, it gives no points.
	/// </summary>
	public bool fallbackChallenge;
	public Reward customReward;
	public bool seen;
	public bool done;

	/// <summary>
	/// Set when a challenge raised the level; the wildlands panel clears it when it shows the level-up.
	/// </summary>
	public static bool levelUpHappened;

	static TextObject giveSeedHeader, findOobletHeader, waterPlantsHeader;
	static TextObject giveSeedDetails, findOobletDetails, waterPlantsDetails;

	/// <summary>
	/// Runs only once: after the first call giveSeedHeader is set, so later calls return at once.
	/// Header and Details call it before reading the texts.
	/// </summary>
	static void LocalizeStrings()
	{
		if (giveSeedHeader != null) return;
		giveSeedHeader = TextObject.Create("UI_Wildlands/giveSeedHeader", "Bring a {0} seed");
		findOobletHeader = TextObject.Create("UI_Wildlands/findOobletHeader", "Find the hiding {0}");
		waterPlantsHeader = TextObject.Create("UI_Wildlands/waterPlantsHeader", "Water {0} wilted plants");
		giveSeedDetails = TextObject.Create("UI_Wildlands/giveSeedDetails", "Put a {0} seed in the box.");
		findOobletDetails = TextObject.Create("UI_Wildlands/findOobletDetails", "A {0} is hiding somewhere in the Wildlands. Find it and bring it here.");
		waterPlantsDetails = TextObject.Create("UI_Wildlands/waterPlantsDetails", "Some plants in the Wildlands are wilting. Water them! ({0}/{1})");
	}

	/// <summary>
	/// The current challenge; with create, a new one is made when there is none.
	/// </summary>
	public static WildlandsChallenge Get(bool create)
	{
		QuestManager qm = ManagerSingleton<QuestManager>.I();
		if (qm.wildlandsC == null && create)
			qm.wildlandsC = Create();
		return qm.wildlandsC;
	}

	public static bool NoChallenge()
	{
		WildlandsChallenge c = ManagerSingleton<QuestManager>.I().wildlandsC;
		// A done challenge counts as none even while it still sits in wildlandsC, until NewDay
		// clears it.
		return c == null || c.done;
	}

	/// <summary>
	/// A finished or expired challenge goes at night; on a night without one, the next begins.
	/// </summary>
	public static void NewDay()
	{
		QuestManager qm = ManagerSingleton<QuestManager>.I();
		WildlandsChallenge c = qm.wildlandsC;
		if (c == null)
		{
			Get(true);
			return;
		}
		// Example: a challenge made at counter 10 with challengeDays 3 is cleared by the NewDay
		// that sees 13 or more; the new one comes the night after.
		if (c.done || ServiceSingleton<GameManager>.I().overnightSleepCounter >= c.endsOnDay)
		{
			// Only findOoblet challenges set a spot. Its removal is broadcast as remove_ plus the
			// spot name, and the spot is freed in usedFindSpots for later challenges.
			if (!string.IsNullOrEmpty(c.findOobSpawnSpot))
			{
				qm.BroadcastString("remove_" + c.findOobSpawnSpot);
				qm.usedFindSpots.Remove(c.findOobSpawnSpot);
			}
			qm.wildlandsC = null;
		}
	}

	static WildlandsChallenge Create()
	{
		WildlandsSystemLibrary lib = WildlandsSystemLibrary.Get();
		WildlandsChallenge c = new WildlandsChallenge();
		// The int Range excludes its max, so this gives 0 to 2, one value for each of the three
		// types.
		c.wildlandsChallengeType = (WildlandsChallengeType)UnityEngine.Random.Range(0, 3);
		c.questSeed = UnityEngine.Random.Range(0, int.MaxValue);
		c.endsOnDay = ServiceSingleton<GameManager>.I().overnightSleepCounter + lib.challengeDays;
		// Example: with maxShownLevel 5, a level of 4 gives 5 >= 5, so this challenge is a
		// fallback.
		c.fallbackChallenge = ManagerSingleton<WorldManager>.I().wildlandsLevel + 1 >= lib.maxShownLevel;
		List<OobletSpecies> species = OobletLibrary.Get().AppropriateOoblets();
		// With no appropriate species, ooblet keeps the enum's default value.
		if (species.Count > 0)
			c.ooblet = species[UnityEngine.Random.Range(0, species.Count)];
		if (lib.challengeRewards != null && lib.challengeRewards.Length > 0)
			c.customReward = lib.challengeRewards[UnityEngine.Random.Range(0, lib.challengeRewards.Length)];

		switch (c.wildlandsChallengeType)
		{
		case WildlandsChallengeType.waterPlants:
			// The +1 makes the max inclusive: a min of 3 and a max of 6 give 3 to 6 plants.
			c.targetAmount = UnityEngine.Random.Range(lib.minPlantsToWater, lib.maxPlantsToWater + 1);
			break;
		case WildlandsChallengeType.findOoblet:
			c.findOobSpawnSpot = FindOobletLibrary.Get().GetAvailableSpotAndMarkIt("wildlands");
			ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet = OobletLibrary.Get().GetOobletType(c.ooblet).Clone();
			break;
		}
		return c;
	}

	public string Header()
	{
		LocalizeStrings();
		string oobName = OobletSpeciesData.Get(ooblet).visualName_obj;
		switch (wildlandsChallengeType)
		{
		case WildlandsChallengeType.giveSeed: return giveSeedHeader.ToString(oobName);
		case WildlandsChallengeType.findOoblet: return findOobletHeader.ToString(oobName);
		default: return waterPlantsHeader.ToString(targetAmount.ToString());
		}
	}

	public string Details()
	{
		LocalizeStrings();
		string oobName = OobletSpeciesData.Get(ooblet).visualName_obj;
		switch (wildlandsChallengeType)
		{
		case WildlandsChallengeType.giveSeed: return giveSeedDetails.ToString(oobName);
		case WildlandsChallengeType.findOoblet: return findOobletDetails.ToString(oobName);
		default: return waterPlantsDetails.ToString(WateredCount().ToString(), targetAmount.ToString());
		}
	}

	int WateredCount()
	{
		if (completedIndexes == null) return 0;
		return new HashSet<int>(completedIndexes).Count;
	}

	public bool ReadyToBeDone()
	{
		if (done) return false;
		// This skips the type check, so a challenge with no target is ready at once.
		if (targetAmount <= 0) return true;
		switch (wildlandsChallengeType)
		{
		case WildlandsChallengeType.giveSeed:
			InventoryCell cell = ManagerSingleton<QuestManager>.I().wildlandsBoxCell;
			// An empty box or a non-seed item gives null, so the challenge is not ready.
			SeedItem seed = cell.IsEmpty() ? null : cell.template as SeedItem;
			return seed != null && seed.associatedOoblet == ooblet;
		case WildlandsChallengeType.findOoblet:
			return ManagerSingleton<OobletManager>.I().guestOobOwners.Contains("wildlands");
		default:
			return WateredCount() >= targetAmount;
		}
	}

	/// <summary>
	/// Takes the seed given, and adds the challenge's points to the wildlands meter, levelling up as it fills.
	/// </summary>
	public void BeDone()
	{
		if (done) return;
		done = true;
		if (wildlandsChallengeType == WildlandsChallengeType.giveSeed)
			ManagerSingleton<QuestManager>.I().wildlandsBoxCell.FullyDeplete();
		if (fallbackChallenge) return;

		WildlandsSystemLibrary lib = WildlandsSystemLibrary.Get();
		WorldManager wm = ManagerSingleton<WorldManager>.I();
		wm.wildlandsPoints += lib.pointsPerChallenge;
		// Carries leftover points across levels. Example: 8 points plus 5, with a target of 10 at
		// this level, leaves 3 and raises the level by one. The loop repeats while the remainder
		// still meets the next level's target.
		while (wm.wildlandsPoints >= lib.PointsTarget(wm.wildlandsLevel))
		{
			wm.wildlandsPoints -= lib.PointsTarget(wm.wildlandsLevel);
			wm.wildlandsLevel++;
			levelUpHappened = true;
		}
	}

	/// <summary>
	/// Each Visited check counts any state whose value is above notStarted.
	/// </summary>
	public static bool VisitedMamoonia()
	{
		return ManagerSingleton<QuestManager>.I().mamoonia_state > EventChain_Mamoonia.EventState.notStarted;
	}

	public static bool VisitedNullwhere()
	{
		return ManagerSingleton<QuestManager>.I().nullwhere_state > EventChain_NullwhereTrail3.EventState.notStarted;
	}

	public static bool VisitedPortforward()
	{
		return ManagerSingleton<QuestManager>.I().portforward2_state > EventChain_PortForward.EventState.notStarted;
	}

	public static bool VisitedPantsabearHill()
	{
		return ManagerSingleton<QuestManager>.I().pantsabearHill_state > EventChain_PantsabearHill.EventState.notStarted;
	}

	public static bool VisitedTippyTop()
	{
		return ManagerSingleton<QuestManager>.I().tippyTop_state > EventChain_TippyTop.EventState.notStarted;
	}
}
