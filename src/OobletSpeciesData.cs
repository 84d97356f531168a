using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// What every ooblet of one species shares: its name, body (rig and prefab), colour variations, faces and how
/// much XP its levels take. Held in OobletLibrary.speciesData.
/// </summary>
[CreateAssetMenu(fileName = "OobletSpeciesData", menuName = "Scriptable/New Ooblet Species")]
public class OobletSpeciesData : ScriptableObject
{
	public enum RigType
	{
		longLeg,
		stubbyBoy,
		quadStack
	}

	/// <summary>
	/// One colouring of the species. Rarity is cast to an index (0 common, 1 unusual, 2 gleamy) by the
	/// variation previews and the scanner's reward table.
	/// </summary>
	[Serializable]
	public class SpeciesVariation
	{
		public enum Rarity
		{
			common,
			unusual,
			gleamy
		}

		public Rarity rarity;
		public Material material;
	}

	public OobletSpecies species;
	public string visualName;
	public RigType rigType;
	public GameObject prefab;
	public SpeciesVariation[] variations = new SpeciesVariation[0];
	public Biome biome;
	public bool noHands;
	public bool noLegs;
	public FaceData happyFace;

	/// <summary>
	/// XP from level 1 to 2; each level after needs xpIncreasePerLevel more.
	/// </summary>
	public int xpFirstLevel = 100;
	public int xpIncreasePerLevel = 50;

	/// <summary>
	/// The species name in the current language.
	/// </summary>
	public string visualName_obj
	{
		get { return TextObject.Create("OobletSpecies/" + species.ToString(), visualName).ToString(); }
	}

	public static OobletSpeciesData Get(OobletSpecies species)
	{
		OobletSpeciesData[] all = OobletLibrary.Get().speciesData;
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] != null && all[i].species == species)
				return all[i];
		}
		return null;
	}

	public int XPTargetForNextMobletLevel(int level)
	{
		return xpFirstLevel + xpIncreasePerLevel * Mathf.Max(0, level - 1);
	}

	public SpeciesVariation GetVariation(SpeciesVariation.Rarity rarity)
	{
		for (int i = 0; i < variations.Length; i++)
		{
			if (variations[i] != null && variations[i].rarity == rarity)
				return variations[i];
		}
		return null;
	}

	/// <summary>
	/// Puts the ooblet in the world: its body, coloured for its rarity, with a controller that holds the stats.
	/// stats.oobletInWorld points at the new object; a body it had before goes.
	/// </summary>
	public GameObject SpawnOoblet(OobletStats stats, Vector3 position, Quaternion rotation)
	{
		if (stats.oobletInWorld != null)
			Destroy(stats.oobletInWorld);
		GameObject go = prefab != null ? Instantiate(prefab, position, rotation) : new GameObject(species.ToString());
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.name = species.ToString() + "_" + stats.NickName;
		if (go.GetComponent<NavMeshAgent>() == null)
			go.AddComponent<NavMeshAgent>();
		OobletController oc = go.GetComponent<OobletController>();
		if (oc == null)
			oc = go.AddComponent<OobletController>();
		oc.SetStats(stats);
		stats.oobletInWorld = go;
		ApplyVariation(go, stats.rarity);
		oc.ScaleToAppropriateSize(0f, 1f);
		Stats.LoggedOoblet.LogSeen(stats);
		return go;
	}

	public void ApplyVariation(GameObject body, SpeciesVariation.Rarity rarity)
	{
		SpeciesVariation v = GetVariation(rarity);
		if (v == null || v.material == null)
			return;
		Renderer[] renderers = body.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
			renderers[i].sharedMaterial = v.material;
	}
}
