using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ooblet data: every species, a template ooblet of each, the club starters, the shared animations and
/// effects, and which biome each scene belongs to.
/// </summary>
[CreateAssetMenu(fileName = "OobletLibrary", menuName = "Scriptable/New Ooblet Library")]
public class OobletLibrary : ScriptableObject
{
	[Serializable]
	public class SceneBiome
	{
		public SceneTag scene;
		public Biome biome;
	}

	public OobletSpeciesData[] speciesData = new OobletSpeciesData[0];
	/// <summary>
	/// A common, level 1 ooblet of each species that the player can meet, in almanac order.
	/// </summary>
	public OobletStats[] oobletTemplates = new OobletStats[0];
	/// <summary>
	/// The starter of each club, indexed by Clubhouse (entry 0, none, is unused).
	/// </summary>
	public OobletSpecies[] clubStarterOoblets = new OobletSpecies[0];
	public SceneBiome[] sceneBiomes = new SceneBiome[0];

	public OobletAnimationGroup[] standardIdles = new OobletAnimationGroup[0];
	public OobletAnimationGroup[] danceIdles = new OobletAnimationGroup[0];
	public OobletAnimationGroup eatAnimations_perRig;
	public OobletAnimationGroup starjump;

	public GameObject poofEffect;
	public GameObject potionEffect;

	public static OobletLibrary Get()
	{
		return DataLibrary.Get().oobletLibrary;
	}

	/// <summary>
	/// The template of the species (not a copy: Clone it before changing it); null when there is none.
	/// </summary>
	public OobletStats GetOobletType(OobletSpecies species)
	{
		for (int i = 0; i < oobletTemplates.Length; i++)
		{
			if (oobletTemplates[i] != null && oobletTemplates[i].species == species)
				return oobletTemplates[i];
		}
		return null;
	}

	public OobletStats GetTemplate(OobletSpecies species)
	{
		return GetOobletType(species);
	}

	/// <summary>
	/// The species the player can meet: those with a template, in the templates' order.
	/// </summary>
	public List<OobletSpecies> AppropriateOoblets()
	{
		List<OobletSpecies> res = new List<OobletSpecies>();
		for (int i = 0; i < oobletTemplates.Length; i++)
		{
			if (oobletTemplates[i] != null && !res.Contains(oobletTemplates[i].species))
				res.Add(oobletTemplates[i].species);
		}
		return res;
	}

	public static Biome GetBiomeForScene(SceneTag scene)
	{
		SceneBiome[] all = Get().sceneBiomes;
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] != null && all[i].scene == scene)
				return all[i].biome;
		}
		return default(Biome);
	}
}
