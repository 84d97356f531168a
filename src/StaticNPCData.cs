using System;
using UnityEngine;

/// <summary>
/// What never changes about an NPC: names, portrait, model, its ooblets and its work dialogue.
/// </summary>
public class StaticNPCData : ScriptableObject
{
	public NPCName npc;
	public string visualName;
	public string visualNameShort;
	public Sprite portrait;
	public GameObject prefab;
	public bool befriendable;
	public DialogueGroup workDialogue;
	public NPCOoblet[] ooblets = new NPCOoblet[0];

	public string npcName_obj => TextObject.Create("NPCs/name_" + npc, visualName).ToString();
	public string npcNameShort_obj => TextObject.Create("NPCs/nameShort_" + npc, string.IsNullOrEmpty(visualNameShort) ? visualName : visualNameShort).ToString();

	/// <summary>
	/// An ooblet the NPC owns, as written in its data.
	/// </summary>
	[Serializable]
	public class NPCOoblet
	{
		public OobletSpecies species;
		public OobletSpeciesData.SpeciesVariation.Rarity rarity;
		public int level;

		public OobletStats GetStats()
		{
			OobletStats stats = OobletLibrary.Get().GetOobletType(species).Clone();
			stats.rarity = rarity;
			stats.level = level;
			return stats;
		}
	}

	public static StaticNPCData Get(NPCName npc)
	{
		StaticNPCData[] all = NPCLibrary.Get().npcs;
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] != null && all[i].npc == npc)
				return all[i];
		}
		Debug.LogWarning("no static data for npc " + npc);
		return null;
	}
}
