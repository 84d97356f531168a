using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a region (a scene) holds between visits: its pickups lying on the ground and today's ooblet herds.
/// Kept in WorldManager.regionLogs.
/// </summary>
[Serializable]
public class RegionLog
{
	public SceneTag scene;
	public List<StaticPickupData> staticPickups = new List<StaticPickupData>();
	public HerdLog[] herdLogs = new HerdLog[0];
	/// <summary>
	/// Set with each herd reset: today's herds are to be gleamy.
	/// </summary>
	public bool colourfulHerds;

	/// <summary>
	/// Mystery cans come back on a free growth hook every this many days.
	/// </summary>
	public const int mysteryCanGrowDays = 2;
	public const int maxMysteryCans = 6;
	public int daysSinceMysteryCan;

	/// <summary>
	/// One thing lying in a region: an item, a fallen branch, a nurny rock or a mystery can.
	/// </summary>
	[Serializable]
	public class StaticPickupData
	{
		public enum PickupType
		{
			justItem,
			fallenBranch,
			nurnyRock,
			trash,
		}

		public PickupType pickupType;
		public CollectableItem item;
		public Vector3 pos;
		public Vector3 rot;
		public bool useHook;
		public int hook;
		public float size = 1f;

		[NonSerialized]
		public StaticPickup spawned;

		public void DebugSet(StaticPickup pickup)
		{
			spawned = pickup;
			pickup.gameObject.name = "StaticPickup_" + pickupType + (item != null ? "_" + item.name : "");
		}

		public void SetSize(MeshRenderer renderer)
		{
			renderer.transform.localScale = Vector3.one * size;
		}
	}

	public static RegionLog Get(SceneTag scene)
	{
		List<RegionLog> logs = ManagerSingleton<WorldManager>.I().regionLogs;
		for (int i = 0; i < logs.Count; i++)
		{
			if (logs[i].scene == scene)
				return logs[i];
		}
		RegionLog log = new RegionLog();
		log.scene = scene;
		logs.Add(log);
		if (SceneInfo.IsFarmableScene(scene))
			log.FallenDebris();
		return log;
	}

	/// <summary>
	/// A new farm has a fallen branch or a nurny rock lying on each of its growth hooks.
	/// </summary>
	void FallenDebris()
	{
		SceneInfo si = SceneInfo.Get(scene);
		for (int i = 0; si.growthHooks != null && i < si.growthHooks.Length; i++)
		{
			StaticPickupData p = new StaticPickupData();
			p.pickupType = UnityEngine.Random.Range(0, 2) == 0 ? StaticPickupData.PickupType.fallenBranch : StaticPickupData.PickupType.nurnyRock;
			p.useHook = true;
			p.hook = i;
			staticPickups.Add(p);
		}
	}

	public const int herdSize = 3;
	public const int unusualHerdChance = 10;

	/// <summary>
	/// Every region's herds go, and the regions where ooblets roam (OobletLibrary.sceneBiomes) get today's: a herd of
	/// each species of their biome, all gleamy if colourful, else now and then an unusual one.
	/// </summary>
	public static void ResetHerds_STATIC(bool colourful)
	{
		OobletLibrary lib = OobletLibrary.Get();
		for (int i = 0; i < lib.sceneBiomes.Length; i++)
			Get(lib.sceneBiomes[i].scene);
		List<RegionLog> logs = ManagerSingleton<WorldManager>.I().regionLogs;
		for (int i = 0; i < logs.Count; i++)
		{
			List<HerdLog> herds = new List<HerdLog>();
			for (int j = 0; j < lib.speciesData.Length; j++)
			{
				OobletStats template = lib.GetOobletType(lib.speciesData[j].species);
				if (template == null || !Array.Exists(lib.sceneBiomes, b => b.scene == logs[i].scene && b.biome == lib.speciesData[j].biome))
					continue;
				OobletSpeciesData.SpeciesVariation.Rarity rarity = colourful ? OobletSpeciesData.SpeciesVariation.Rarity.gleamy
					: HelperMonkey.PercentBasedChance(unusualHerdChance, 100) ? OobletSpeciesData.SpeciesVariation.Rarity.unusual : OobletSpeciesData.SpeciesVariation.Rarity.common;
				HerdLog herd = new HerdLog();
				herd.ooblets = new OobletStats[herdSize];
				for (int k = 0; k < herdSize; k++)
				{
					herd.ooblets[k] = template.Clone();
					herd.ooblets[k].rarity = rarity;
				}
				herds.Add(herd);
			}
			logs[i].herdLogs = herds.ToArray();
			logs[i].colourfulHerds = colourful;
		}
	}

	/// <summary>
	/// At the end of a day, a mystery can grows back on a free growth hook of the scene every few days.
	/// </summary>
	public void MysteryCanGroups_GrowTime_DayEnd(SceneTag sceneTag)
	{
		daysSinceMysteryCan++;
		if (daysSinceMysteryCan < mysteryCanGrowDays) return;

		int cans = 0;
		List<int> usedHooks = new List<int>();
		for (int i = 0; i < staticPickups.Count; i++)
		{
			if (staticPickups[i].pickupType == StaticPickupData.PickupType.trash) cans++;
			if (staticPickups[i].useHook) usedHooks.Add(staticPickups[i].hook);
		}
		if (cans >= maxMysteryCans) return;

		SceneInfo si = SceneInfo.Get(sceneTag);
		if (si == null || si.growthHooks == null) return;
		List<int> free = new List<int>();
		for (int i = 0; i < si.growthHooks.Length; i++)
		{
			if (!usedHooks.Contains(i)) free.Add(i);
		}
		if (free.Count == 0) return;

		StaticPickupData can = new StaticPickupData();
		can.pickupType = StaticPickupData.PickupType.trash;
		can.useHook = true;
		can.hook = free[UnityEngine.Random.Range(0, free.Count)];
		staticPickups.Add(can);
		daysSinceMysteryCan = 0;
	}
}
